<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.KeepLevelHandler" %>
