<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.QualifiedTrendExcelHandler" %>
