<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MES 登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>MES 系统登录</h2>
        <p>用户名: <asp:TextBox ID="LoginName" runat="server" /></p>
        <p>密码: <asp:TextBox ID="LoginPassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
