<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ChaimUpRecordHandler" %>
