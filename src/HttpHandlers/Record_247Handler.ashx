<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.Record_247Handler" %>
