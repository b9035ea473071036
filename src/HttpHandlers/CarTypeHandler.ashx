<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.CarTypeHandler" %>
