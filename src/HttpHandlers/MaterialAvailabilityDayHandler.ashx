<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.MaterialAvailabilityDayHandler" %>
