<%@ WebHandler Language="C#" Class="MESWebSite.Service.SystemManager" %>
