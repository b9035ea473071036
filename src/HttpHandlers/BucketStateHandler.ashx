<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.BucketStateHandler" %>
