<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ChaimDownRecordHandler" %>
