<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.KeepVersion" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>保养项版本</title>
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
    <form id="q">
        设备ID: <input name="DeviceID" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="useVersion('OpenInfo')">启用</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="useVersion('CloseInfo')">作废</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/KeepVersionHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'DeviceName',width:120">设备</th>
            <th data-options="field:'DeviceID',width:260">设备ID</th>
            <th data-options="field:'Version',width:120">版本</th>
            <th data-options="field:'Description',width:200">说明</th>
            <th data-options="field:'IsUseing',width:120">启用</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="保养项版本" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>设备ID: <input name="DeviceID" /></p>
            <p>版本: <input name="Version" /></p>
            <p>说明: <input name="Description" /></p>
            <ul id="tree"></ul>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/KeepVersionHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": ""};
        function loadTree(row) {
            $('#tree').tree({ url: mes.handler.replace('KeepVersionHandler', 'KeepItemsHandler') + '?method=QueryContentList', checkbox: true,
                onLoadSuccess: function () {
                    if (row) $.post(mes.handler, { method: 'QueryCheckList', Cid: row.ID }, function (ids) {
                        $.each(ids, function (i, x) { var n = $('#tree').tree('find', x.id); if (n) $('#tree').tree('check', n.target); });
                    }, 'json');
                } });
        }
        $('#dlg').dialog({ onOpen: function () { loadTree($('#f [name=ID]').val() ? $('#grid').datagrid('getSelected') : null); } });
        mesSave = function () {
            var ids = $.map($('#tree').tree('getChecked'), function (n) { return n.children ? null : n.id; });
            $.post(mes.handler, $.extend({ method: 'SaveInfo', KeepItemsID: ids.join(','), UserID: top.document.getElementById('txt_UserID').value }, mesForm('#f')), mesAnswer);
        };
        function useVersion(method) {
            var row = $('#grid').datagrid('getSelected');
            if (row) $.post(mes.handler, { method: method, ID: row.ID }, mesAnswer);
        }
    </script>
</body>
</html>
