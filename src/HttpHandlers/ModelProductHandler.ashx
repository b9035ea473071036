<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ModelProductHandler" %>
