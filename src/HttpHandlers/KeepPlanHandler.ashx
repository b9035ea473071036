<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.KeepPlanHandler" %>
