<%@ WebHandler Language="C#" Class="MESWebSite.HttpHandlers.PaintingInspectionRepair" %>
