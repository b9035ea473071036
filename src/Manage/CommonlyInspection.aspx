<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.CommonlyInspection" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>设备日常点检</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server"><input type="text" id="UserID" runat="server" style="display:none" /></form>
    <p>设备ID: <input id="DeviceID" /> 日期: <input id="CheckDate" class="easyui-datebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="query()">查询</a> <span id="device"></span></p>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:200px" data-options="singleSelect:true,onSelect:openVersion">
        <thead><tr>
            <th data-options="field:'Version',width:100">版本</th>
            <th data-options="field:'Description',width:200">说明</th>
            <th data-options="field:'CheckType',width:100">检查类型</th>
            <th data-options="field:'ErrMes',width:200">异常信息</th>
        </tr></thead>
    </table>
    <p>点检项 <span id="count"></span>: 检查类型 <input id="CheckType" /> 异常信息 <input id="ErrMes" />
        检查人: <input id="CheckUserID" class="easyui-combobox" data-options="url:'../HttpHandlers/UserHandler.ashx?method=QueryForCombobox',valueField:'UserID',textField:'RealName'" />
        确认人: <input id="ConfirmUserID" class="easyui-combobox" data-options="url:'../HttpHandlers/UserHandler.ashx?method=QueryForCombobox',valueField:'UserID',textField:'RealName'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="save()">保存</a></p>
    <table><tbody id="items"></tbody></table>
    <script>
        var handler = '../HttpHandlers/CommonlyInspectionHandler.ashx', version = null, recorded = false;
        function query() {
            var d = { DeviceID: $('#DeviceID').val(), CheckDate: $('#CheckDate').datebox('getValue') };
            mesCall('QueryOne', { DeviceID: d.DeviceID }, function (rows) { $('#device').text(rows.length ? rows[0].DeviceName : ''); });
            $.post(handler, $.extend({ method: 'QueryList' }, d), function (rows) { $('#grid').datagrid('loadData', rows); $('#items').empty(); }, 'json');
        }
        function openVersion(i, row) {
            version = row;
            var date = $('#CheckDate').datebox('getValue');
            $.post(handler, { method: 'QueryCheckList', Cid: row.VersionID }, function (ids) { $('#count').text('(' + ids.length + ')'); }, 'json');
            mesCall('GetReportDate', { VersionID: row.VersionID, CheckDate: date }, function (rows) {
                recorded = rows.length > 0;
                if (recorded) {
                    mesItems(rows, 'CheckContent');
                    $('#CheckUserID').combobox('setValue', rows[0].CheckUserID);
                    $('#ConfirmUserID').combobox('setValue', rows[0].ConfirmUserID);
                    $('#CheckType').val(rows[0].CheckType);
                    $('#ErrMes').val(rows[0].ErrMes);
                }
                else mesCall('GetDate', { VersionID: row.VersionID, CheckDate: date, CheckType: $('#CheckType').val() }, function (items) { mesItems(items, 'CheckContent'); });
            });
        }
        function save() {
            if (!version) return;
            $.post(handler, { method: recorded ? 'EditInfo' : 'AddInfo', CommonlyInspection: mesResults(),
                CheckUserID: $('#CheckUserID').combobox('getValue'), ConfirmUserID: $('#ConfirmUserID').combobox('getValue'),
                CheckDate: $('#CheckDate').datebox('getValue'), CheckType: $('#CheckType').val(), ErrMes: $('#ErrMes').val(), UserID: $('#UserID').val() },
                function (res) { $.messager.alert('提示', res == 'true' ? '保存成功' : '保存失败'); if (res == 'true') query(); });
        }
    </script>
</body>
</html>
