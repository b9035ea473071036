<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.CheckItemHandler" %>
