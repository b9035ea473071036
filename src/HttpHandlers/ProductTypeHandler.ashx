<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ProductTypeHandler" %>
