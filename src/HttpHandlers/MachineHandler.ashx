<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.MachineHandler" %>
