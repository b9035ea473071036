<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlaceHandler" %>
