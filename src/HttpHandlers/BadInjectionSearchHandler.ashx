<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.BadInjectionSearchHandler" %>
