<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MES</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
</head>
<body class="easyui-layout">
    <form id="form1" runat="server">
        <div data-options="region:'north'" style="height:40px;padding:8px">
            MES &nbsp; <asp:Label ID="lbl_UserName" runat="server" />
            <a href="javascript:void(0)" onclick="$('#dlgPwd').dialog('open')">修改密码</a>
            <asp:LinkButton ID="lbtn_quit" runat="server" OnClick="lbtn_quit_Click">退出</asp:LinkButton>
            <asp:TextBox ID="txt_UserID" runat="server" style="display:none" />
        </div>
        <div data-options="region:'west',title:'菜单'" style="width:200px">
            <div id="menu" class="easyui-accordion" data-options="fit:true,border:false"></div>
        </div>
        <div data-options="region:'center'">
            <div id="tabs" class="easyui-tabs" data-options="fit:true,border:false">
                <div title="首页" style="padding:10px"><asp:Literal ID="ServerInformation" runat="server" /></div>
            </div>
        </div>
    </form>
    <div id="dlgPwd" class="easyui-dialog" title="修改密码" style="width:300px;padding:10px" data-options="closed:true,buttons:'#dlgPwdButtons'">
        <p>原密码: <input id="old_password" type="password" /></p>
        <p>新密码: <input id="password_1" type="password" /></p>
        <p>确认密码: <input id="password_2" type="password" /></p>
    </div>
    <div id="dlgPwdButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="savePassword()">保存</a></div>
    <script>
        $(function () {
            $.post('../Service/SystemManager.ashx', { action: 'GETMENU', userID: $('#txt_UserID').val() }, function (res) {
                if (!res.success) return;
                $.each(res.data, function (i, top) {
                    var list = $('<ul style="list-style:none;padding:8px"></ul>');
                    $.each(top.Children, function (j, m) {
                        $('<li style="padding:4px"><a href="javascript:void(0)"></a></li>').find('a').text(m.MenuName)
                            .click(function () { openTab(m.MenuName, m.Url); }).end().appendTo(list);
                    });
                    $('#menu').accordion('add', { title: top.MenuName, content: list, selected: i == 0 });
                });
            }, 'json');
        });
        function openTab(title, url) {
            if ($('#tabs').tabs('exists', title)) { $('#tabs').tabs('select', title); return; }
            $('#tabs').tabs('add', { title: title, closable: true,
                content: '<iframe src="' + url + '" style="width:100%;height:100%;border:0"></iframe>' });
        }
        function savePassword() {
            $.post('../HttpHandlers/IndexHandler.ashx', { method: 'SaveInfo', userid: $('#txt_UserID').val(),
                old_password: $('#old_password').val(), password_1: $('#password_1').val(), password_2: $('#password_2').val() },
                function (res) { $.messager.alert('提示', res == 'true' ? '修改成功' : '修改失败'); if (res == 'true') $('#dlgPwd').dialog('close'); });
        }
    </script>
</body>
</html>
