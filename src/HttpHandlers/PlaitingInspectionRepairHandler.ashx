<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PlaitingInspectionRepairHandler" %>
