<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.RetrospectSearchHandler" %>
