<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.CheckItem" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>点检项</title>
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
        点检内容: <input name="CheckContent" class="easyui-combobox" data-options="url:'../HttpHandlers/CheckItemHandler.ashx?method=QueryForCombobox',valueField:'CheckContent',textField:'CheckContent'" />
        设备ID: <input name="DeviceID" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/CheckItemHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'CheckContent',width:200">点检内容</th>
            <th data-options="field:'DeviceName',width:120">设备</th>
            <th data-options="field:'Standard',width:120">标准</th>
            <th data-options="field:'Way',width:120">方法</th>
            <th data-options="field:'Cycle',width:120">周期</th>
            <th data-options="field:'CheckVersion',width:120">版本</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="点检项" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>设备ID: <input name="DeviceID" /></p>
            <p>点检内容: <input name="CheckContent" /></p>
            <p>标准: <input name="Standard" /></p>
            <p>方法: <input name="Way" /></p>
            <p>周期: <input name="Cycle" /></p>
            <p>版本: <input name="CheckVersion" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <h3>设备的点检项</h3>
    <ul id="items"></ul>
    <script>
        mes.handler = '../HttpHandlers/CheckItemHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        $('#grid').datagrid({ onLoadSuccess: function () {
            $('#items').tree({ url: mes.handler + '?' + $.param({ method: 'QueryContentList', DeviceID: mesForm('#q').DeviceID }) }); } });
    </script>
</body>
</html>
