<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlasticHandler" %>
