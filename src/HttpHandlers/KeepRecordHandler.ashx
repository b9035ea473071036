<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.KeepRecordHandler" %>
