<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.StationHandler" %>
