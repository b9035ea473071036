<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ColorHandler" %>
