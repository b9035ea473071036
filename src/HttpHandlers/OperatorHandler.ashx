<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.OperatorHandler" %>
