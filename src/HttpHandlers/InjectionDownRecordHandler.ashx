<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionDownRecordHandler" %>
