<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PaintInfoHandler" %>
