<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionDownDayHandler" %>
