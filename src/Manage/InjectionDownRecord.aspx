<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.InjectionDownRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>停机记录</title>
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
        <input type="text" id="DownRecordID" runat="server" style="display:none" />
        <input type="text" id="StationID" runat="server" style="display:none" />
        <input type="text" id="StartTime_B" runat="server" style="display:none" />
        <input type="text" id="EndTime_B" runat="server" style="display:none" />
        <input type="text" id="PlanID" runat="server" style="display:none" />
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="split()">拆分</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/InjectionDownRecordHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'StartTime',width:150">开始</th>
            <th data-options="field:'EndTime',width:150">结束</th>
            <th data-options="field:'DownType',width:120">停机类型</th>
            <th data-options="field:'DownReason',width:120">停机原因</th>
            <th data-options="field:'Des',width:120">描述</th>
            <th data-options="field:'Remark1',width:120">备注</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="停机记录" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" /></p>
            <p>开始: <input name="StartTime" class="easyui-datetimebox" /></p>
            <p>结束: <input name="EndTime" class="easyui-datetimebox" /></p>
            <p>停机类型: <input name="DownType" class="easyui-combobox" data-options="url:'../HttpHandlers/InjectionDownRecordHandler.ashx?method=QueryForComboboxByDownType',valueField:'DownType',textField:'DownType'" /></p>
            <p>停机原因: <input name="DownReason" class="easyui-combobox" data-options="url:'../HttpHandlers/InjectionDownRecordHandler.ashx?method=QueryForComboboxByDownReason',valueField:'DownReason',textField:'DownReason'" /></p>
            <p>描述: <input name="Des" /></p>
            <p>备注: <input name="Remark1" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <div id="dlgs" class="easyui-dialog" title="拆分停机记录 (时间 yyyy-MM-dd HH:mm:ss)" style="width:900px;padding:10px" data-options="closed:true,buttons:'#dlgsButtons'">
        <form id="fs">
            <p class="seg">开始 <input name="StartTime" /> 结束 <input name="EndTime" /> 类型 <input name="DownType" /> 原因 <input name="DownReason" />
                描述 <input name="Des" /> 备注 <input name="Remark1" /></p>
        </form>
    </div>
    <div id="dlgsButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="addSegment()">加一段</a><a href="javascript:void(0)" class="easyui-linkbutton" onclick="saveSplit()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/InjectionDownRecordHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        $('#grid').datagrid({ onSelect: function (i, row) {
            $('#DownRecordID').val(row.ID); $('#StationID').val(row.StationID); $('#StartTime_B').val(row.StartTime); $('#EndTime_B').val(row.EndTime); } });
        function split() {
            if (!$('#DownRecordID').val()) return;
            $('#fs .seg:gt(0)').remove(); $('#fs input').val('');
            $('#fs [name=StartTime]').val($('#StartTime_B').val()); $('#fs [name=EndTime]').val($('#EndTime_B').val());
            $('#dlgs').dialog('open');
        }
        function addSegment() { $('#fs .seg:first').clone().appendTo('#fs').find('input').val(''); }
        function saveSplit() {
            var list = $('#fs .seg').map(function () { return mesForm($(this).find('input')); }).get();
            $.post(mes.handler, { method: 'updateRecord', DownRecordID: $('#DownRecordID').val(), datalistBill: JSON.stringify(list) },
                function (res) { $('#dlgs').dialog('close'); mesAnswer(res); });
        }
    </script>
</body>
</html>
