<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionRecordHandler" %>
