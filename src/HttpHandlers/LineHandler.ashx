<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.LineHandler" %>
