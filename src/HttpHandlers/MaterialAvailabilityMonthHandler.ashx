<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.MaterialAvailabilityMonthHandler" %>
