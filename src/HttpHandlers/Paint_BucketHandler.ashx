<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.Paint_BucketHandler" %>
