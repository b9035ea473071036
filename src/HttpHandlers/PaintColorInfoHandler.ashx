<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PaintColorInfoHandler" %>
