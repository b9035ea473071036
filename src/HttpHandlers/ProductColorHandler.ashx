<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ProductColorHandler" %>
