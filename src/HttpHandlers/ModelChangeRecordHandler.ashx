<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ModelChangeRecordHandler" %>
