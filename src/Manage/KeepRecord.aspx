<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.KeepRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>保养记录</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        保养计划: <input type="text" id="KeepPlanID" runat="server" readonly="readonly" />
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
    <p>版本: <input id="VersionID" style="width:160px" />
        检查人: <input id="CheckUserID" class="easyui-combobox" data-options="url:'../HttpHandlers/UserHandler.ashx?method=QueryForCombobox',valueField:'UserID',textField:'RealName'" />
        确认人: <input id="ConfirmUserID" class="easyui-combobox" data-options="url:'../HttpHandlers/UserHandler.ashx?method=QueryForCombobox',valueField:'UserID',textField:'RealName'" />
        日期: <input id="CheckDate" class="easyui-datebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="save()">保存</a></p>
    <table><tbody id="items"></tbody></table>
    <script>
        var plan = {}, recorded = false;
        location.search.substring(1).replace(/([^&=]+)=([^&]*)/g, function (m, k, v) { plan[k] = decodeURIComponent(v.replace(/\+/g, ' ')); });
        $('#KeepPlanID').val(plan.KeepPlanID);
        $(function () {
            $('#VersionID').combobox({ url: '../HttpHandlers/KeepVersionHandler.ashx?' + $.param({ method: 'QueryForCombobox', d_id: plan.DeviceID }),
                valueField: 'ID', textField: 'Version', onSelect: function (v) {
                    mesCall('GetDate', { VersionID: v.ID, KeepTime: plan.KeepTime, DeviceID: plan.DeviceID, KeepLevelID: plan.KeepLevelID },
                        function (rows) { if (!recorded) mesItems(rows, 'KeepItems'); });
                } });
            mesCall('GetRecordDate', { PlanID: plan.KeepPlanID }, function (rows) {
                recorded = rows.length > 0;
                if (!recorded) return;
                mesItems(rows, 'KeepItems');
                $('#CheckUserID').combobox('setValue', rows[0].CheckUserID);
                $('#ConfirmUserID').combobox('setValue', rows[0].ConfirmUserID);
                $('#CheckDate').datebox('setValue', (rows[0].CheckDate || '').substring(0, 10));
            });
        });
        function save() {
            $.post('../HttpHandlers/KeepRecordHandler.ashx', { method: recorded ? 'EditInfo' : 'AddInfo', CommonlyInspection: mesResults(),
                CheckUserID: $('#CheckUserID').combobox('getValue'), ConfirmUserID: $('#ConfirmUserID').combobox('getValue'),
                CheckDate: $('#CheckDate').datebox('getValue'), KeepPlanID: $('#KeepPlanID').val(), UserID: top.document.getElementById('txt_UserID').value },
                function (res) { recorded = recorded || res == 'true'; $.messager.alert('提示', res == 'true' ? '保存成功' : '保存失败'); });
        }
    </script>
</body>
</html>
