<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.IndexHandler" %>
