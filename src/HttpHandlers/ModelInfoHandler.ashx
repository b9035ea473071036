<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ModelInfoHandler" %>
