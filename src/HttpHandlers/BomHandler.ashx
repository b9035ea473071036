<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.BomHandler" %>
