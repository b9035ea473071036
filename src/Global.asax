<%@ Application Language="C#" Inherits="MESWebSite.Global" %>
