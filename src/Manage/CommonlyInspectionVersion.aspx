<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.CommonlyInspectionVersion" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>点检版本</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
</body>
</html>
