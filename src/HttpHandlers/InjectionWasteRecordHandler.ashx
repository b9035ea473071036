<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionWasteRecordHandler" %>
