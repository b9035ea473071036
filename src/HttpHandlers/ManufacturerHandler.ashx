<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ManufacturerHandler" %>
