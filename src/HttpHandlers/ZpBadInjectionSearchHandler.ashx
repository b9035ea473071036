<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ZpBadInjectionSearchHandler" %>
