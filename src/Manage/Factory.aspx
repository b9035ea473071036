<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Factory" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>工厂</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMessage" runat="server" />
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
</body>
</html>
