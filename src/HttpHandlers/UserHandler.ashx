<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.UserHandler" %>
