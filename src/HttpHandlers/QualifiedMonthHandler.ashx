<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.QualifiedMonthHandler" %>
