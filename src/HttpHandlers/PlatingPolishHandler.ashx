<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlatingPolishHandler" %>
