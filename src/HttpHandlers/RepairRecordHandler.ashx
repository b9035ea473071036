<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.RepairRecordHandler" %>
