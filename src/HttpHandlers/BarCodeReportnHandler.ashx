<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.BarCodeReportnHandler" %>
