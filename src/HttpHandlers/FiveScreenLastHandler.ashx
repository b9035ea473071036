<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.FiveScreenLastHandler" %>
