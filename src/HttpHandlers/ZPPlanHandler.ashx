<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ZPPlanHandler" %>
