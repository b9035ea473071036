<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.User" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>用户管理</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
</head>
<body>
    <form id="form1" runat="server"><input type="text" id="UserID" runat="server" style="display:none" /></form>
    <div id="tb">
        用户名: <input id="qUserName" class="easyui-textbox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="query()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="edit(null)">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="edit($('#grid').datagrid('getSelected'))">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="del()">删除</a>
    </div>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/UserHandler.ashx',
        queryParams:{method:'QueryList',UserName:''},pagination:true,singleSelect:true,toolbar:'#tb'">
        <thead><tr>
            <th data-options="field:'UserName',width:120">用户名</th>
            <th data-options="field:'RealName',width:120">姓名</th>
            <th data-options="field:'Sex',width:60">性别</th>
            <th data-options="field:'Tel',width:120">电话</th>
            <th data-options="field:'Department',width:120">部门</th>
            <th data-options="field:'IsEnabled',width:60">启用</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="用户" style="width:420px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <p>用户名: <input id="UserName" /></p>
        <p>密码: <input id="Password" type="password" /> (修改时留空不变)</p>
        <p>姓名: <input id="RealName" /></p>
        <p>性别: <select id="Sex"><option>男</option><option>女</option></select></p>
        <p>电话: <input id="Tel" /></p>
        <p>部门: <input id="DepartmentID" class="easyui-combobox" style="width:160px" data-options="url:'../HttpHandlers/UserHandler.ashx?method=QueryDepartment',valueField:'DepartmentID',textField:'Department'" /></p>
        <p>启用: <select id="IsEnabled"><option value="1">是</option><option value="0">否</option></select></p>
        <ul id="menuTree"></ul>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="save()">保存</a></div>
    <script>
        var editID = '';
        function query() { $('#grid').datagrid('load', { method: 'QueryList', UserName: $('#qUserName').textbox('getValue') }); }
        function edit(row) {
            editID = row ? row.UserID : '';
            $.each(['UserName', 'RealName', 'Sex', 'Tel', 'IsEnabled'], function (i, f) { $('#' + f).val(row ? row[f] : ''); });
            $('#Password').val('');
            $('#DepartmentID').combobox('setValue', row ? row.DepartmentID : '');
            $('#menuTree').tree({ url: '../HttpHandlers/UserHandler.ashx?method=QueryMenuTree' + (row ? '&UserID=' + row.UserID : ''), checkbox: true });
            $('#dlg').dialog('open');
        }
        function save() {
            var menus = $.map($('#menuTree').tree('getChecked'), function (n) { return n.children ? null : n.id; });
            $.post('../HttpHandlers/UserHandler.ashx', { method: 'SaveInfo', ID: editID, UserName: $('#UserName').val(),
                Password: $('#Password').val(), RealName: $('#RealName').val(), Sex: $('#Sex').val(), Tel: $('#Tel').val(),
                Department: $('#DepartmentID').combobox('getText'), DepartmentID: $('#DepartmentID').combobox('getValue'),
                IsEnabled: $('#IsEnabled').val(), MenuList: escape(menus.join(',')) }, function (res) {
                if (res == 'true') { $('#dlg').dialog('close'); query(); } else { $.messager.alert('提示', res); }
            });
        }
        function del() {
            var row = $('#grid').datagrid('getSelected');
            if (row) $.post('../HttpHandlers/UserHandler.ashx', { method: 'DelInfo', ID: row.UserID }, function (res) {
                if (res == 'true') query(); else $.messager.alert('提示', res);
            });
        }
    </script>
</body>
</html>
