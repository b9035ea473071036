<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlatingInspectionHandler" %>
