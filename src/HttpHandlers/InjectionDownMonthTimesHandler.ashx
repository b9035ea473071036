<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionDownMonthTimesHandler" %>
