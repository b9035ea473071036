<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ProductHandler" %>
