<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.BucketInfoHandler" %>
