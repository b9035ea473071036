<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.KeepVersionHandler" %>
