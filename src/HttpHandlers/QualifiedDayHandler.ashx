<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.QualifiedDayHandler" %>
