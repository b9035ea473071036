<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.CommonlyInspectionHandler" %>
