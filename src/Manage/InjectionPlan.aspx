<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.InjectionPlan" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>注塑计划</title>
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
        <input type="text" id="PartNo_h" runat="server" style="display:none" />
    </form>
    <form id="q">
        工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" />
        存货编码: <input name="StockNo" />
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="history()">历史</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="weights()">重量</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="planTimes()">计算时间</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/InjectionPlanHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'BeginTime',width:150">开始时间</th>
            <th data-options="field:'EndTime',width:150">结束时间</th>
            <th data-options="field:'PlanCount',width:120">计划数</th>
            <th data-options="field:'CompleteCount',width:120">完成数</th>
            <th data-options="field:'BadCount',width:120">不良数</th>
            <th data-options="field:'RealCycle',width:120">实际节拍</th>
            <th data-options="field:'workClass',width:120">班次</th>
            <th data-options="field:'JK_Weight',width:120">浇口重量</th>
            <th data-options="field:'Waste_Weight',width:120">废料重量</th>
            <th data-options="field:'ProductNature',width:120">产品性质</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="注塑计划" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="InjectionPlanID" />
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForComboboxByLineID',valueField:'StationID',textField:'StationNo'" /></p>
            <p>存货编码: <input name="StockNo" class="easyui-combobox" data-options="url:'../HttpHandlers/PlasticHandler.ashx?method=QueryForCombobox',valueField:'StockNo',textField:'StockNo'" /></p>
            <p>零件号: <input name="PartNo" /></p>
            <p>计划数: <input name="PlanCount" /></p>
            <p>开始时间: <input name="BeginTime" class="easyui-datetimebox" /></p>
            <p>结束时间: <input name="EndTime" class="easyui-datetimebox" /></p>
            <p>实际节拍: <input name="RealCycle" /></p>
            <p>班次: <input name="workClass" /></p>
            <p>浇口重量: <input name="JK_Weight" /></p>
            <p>废料重量: <input name="Waste_Weight" /></p>
            <p>产品性质: <input name="ProductNature" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <div id="dlgw" class="easyui-dialog" title="班次重量" style="width:360px;padding:10px" data-options="closed:true,buttons:'#dlgwButtons'">
        <form id="fw">
            <input type="hidden" name="InjectionPlanID" />
            <p>班次: <input name="workClass" /></p>
            <p>浇口重量: <input name="JK_Weight" /></p>
            <p>废料重量: <input name="Waste_Weight" /></p>
        </form>
    </div>
    <div id="dlgwButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="saveWeights()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/InjectionPlanHandler.ashx'; mes.key = 'InjectionPlanID'; mes.defaults = {"InjectionPlanID": "0"};
        $(function () {
            $('#f .combobox-f').eq(0).combobox({ onSelect: function (s) {
                $('#f .combobox-f').eq(1).combobox('reload', '../HttpHandlers/PlasticHandler.ashx?method=QueryForCombobox&StationID=' + s.StationID); } });
            $('#f .combobox-f').eq(1).combobox({ onSelect: function (p) { $('#f [name=PartNo]').val(p.PartNo); } });
        });
        function history() { $('#grid').datagrid('load', $.extend({ method: 'QueryListALL' }, mesForm('#q'))); }
        function planTimes() {
            var f = mesForm('#f');
            $('#PartNo_h').val(f.PartNo);
            $.post(mes.handler, { method: 'GetStartTime', StationID: f.StationID }, function (begin) {
                $('#f .datetimebox-f').eq(0).datetimebox('setValue', begin);
                $.post(mes.handler, { method: 'GetEndTime', StationID: f.StationID, BeginTime: begin, PartNo: $('#PartNo_h').val(), PlanCount: f.PlanCount },
                    function (end) { $('#f .datetimebox-f').eq(1).datetimebox('setValue', end); });
            });
        }
        function weights() {
            var row = $('#grid').datagrid('getSelected');
            if (row) { $('#fw').form('clear').form('load', row); $('#dlgw').dialog('open'); }
        }
        function saveWeights() { $.post(mes.handler, $.extend({ method: 'SaveInfo2' }, mesForm('#fw')), function (res) { $('#dlgw').dialog('close'); mesAnswer(res); }); }
    </script>
</body>
</html>
