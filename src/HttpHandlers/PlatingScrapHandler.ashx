<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlatingScrapHandler" %>
