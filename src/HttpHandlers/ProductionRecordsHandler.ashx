<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ProductionRecordsHandler" %>
