<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.KeepItemsHandler" %>
