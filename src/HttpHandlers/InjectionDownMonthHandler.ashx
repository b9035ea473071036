<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionDownMonthHandler" %>
