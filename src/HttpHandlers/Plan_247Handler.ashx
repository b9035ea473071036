<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.Plan_247Handler" %>
