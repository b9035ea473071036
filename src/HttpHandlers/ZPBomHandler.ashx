<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ZPBomHandler" %>
