<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.StockInHandler" %>
