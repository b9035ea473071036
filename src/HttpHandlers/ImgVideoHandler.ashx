<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.ImgVideoHandler" %>
