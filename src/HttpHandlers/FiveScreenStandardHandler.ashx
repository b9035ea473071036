<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.FiveScreenStandardHandler" %>
