<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.LogHandler" %>
