<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.InjectionPlanHandler" %>
