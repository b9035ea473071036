<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.KeepItems" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>保养项</title>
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
    <form id="q">
        保养项: <input name="KeepItems" />
        保养级别: <input name="KeepLevelID" class="easyui-combobox" data-options="url:'../HttpHandlers/KeepLevelHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'KeepLevelName'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/KeepItemsHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'KeepItems',width:200">保养项</th>
            <th data-options="field:'KeepLevelName',width:120">保养级别</th>
            <th data-options="field:'Des',width:200">描述</th>
            <th data-options="field:'UpdateTime',width:150">修改时间</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="保养项" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>保养级别: <input name="KeepLevelID" class="easyui-combobox" data-options="url:'../HttpHandlers/KeepLevelHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'KeepLevelName'" /></p>
            <p>保养项: <input name="KeepItems" /></p>
            <p>描述: <input name="Des" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/KeepItemsHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
