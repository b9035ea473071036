<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ModelInfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>模具</title>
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
        <input type="text" id="ModelID" runat="server" style="display:none" />
    </form>
    <form id="q">
        模具编号: <input name="ModelNo" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel1')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ModelInfoHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'ModelNo',width:120">模具编号</th>
            <th data-options="field:'ModelName',width:120">模具名称</th>
            <th data-options="field:'PermanentAssetsNo',width:120">固定资产编号</th>
            <th data-options="field:'Tonnage',width:120">吨位</th>
            <th data-options="field:'ServiceLife',width:120">使用寿命</th>
            <th data-options="field:'Supplier',width:120">供应商</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="模具" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>模具编号: <input name="ModelNo" /></p>
            <p>模具名称: <input name="ModelName" /></p>
            <p>固定资产编号: <input name="PermanentAssetsNo" /></p>
            <p>吨位: <input name="Tonnage" /></p>
            <p>使用寿命: <input name="ServiceLife" /></p>
            <p>供应商: <input name="Supplier" /></p>
            <p>制件重量: <input name="PartWeight" /></p>
            <p>注塑周期: <input name="InjectionPeriod" /></p>
            <p>定位圈尺寸: <input name="LocatingRingSize" /></p>
            <p>出模形式: <input name="OutForm" /></p>
            <p>模具重量: <input name="ModelWeight" /></p>
            <p>流道形式: <input name="RunnerForm" /></p>
            <p>模腔数: <input name="ModelCavityNo" /></p>
            <p>模具尺寸: <input name="ModelSize" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <h3>改造记录</h3>
    <div id="tbu">
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="addUpdate()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="delUpdate()">删除</a>
    </div>
    <table id="gridu" class="easyui-datagrid" style="width:100%;height:260px" data-options="url:'../HttpHandlers/ModelInfoHandler.ashx',
        queryParams:{method:'QueryUpdateList',ModelID:''},pagination:true,singleSelect:true,toolbar:'#tbu'">
        <thead><tr>
            <th data-options="field:'Purpose',width:160">改造目的</th>
            <th data-options="field:'State',width:100">状态</th>
            <th data-options="field:'Supplier',width:120">供应商</th>
            <th data-options="field:'Remarks',width:200">备注</th>
            <th data-options="field:'AddTime',width:150">时间</th>
        </tr></thead>
    </table>
    <div id="dlgu" class="easyui-dialog" title="改造记录" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlguButtons'">
        <form id="fu">
            <p>改造目的: <input name="Purpose" /></p>
            <p>状态: <input name="State" /></p>
            <p>供应商: <input name="Supplier_u" /></p>
            <p>备注: <input name="Remarks" /></p>
            <p>时间: <input name="AddTime" class="easyui-datetimebox" /></p>
        </form>
    </div>
    <div id="dlguButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="saveUpdate()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/ModelInfoHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        $('#grid').datagrid({ onSelect: function (i, row) {
            $('#ModelID').val(row.ID); $('#gridu').datagrid('load', { method: 'QueryUpdateList', ModelID: row.ID }); } });
        function addUpdate() { if ($('#ModelID').val()) { $('#fu').form('clear'); $('#dlgu').dialog('open'); } }
        function saveUpdate() {
            $.post(mes.handler, $.extend({ method: 'SaveUpdateInfo', ModelID: $('#ModelID').val() }, mesForm('#fu')), function (res) {
                if (res == 'true') { $('#dlgu').dialog('close'); $('#gridu').datagrid('reload'); } else $.messager.alert('提示', '操作失败'); });
        }
        function delUpdate() {
            var row = $('#gridu').datagrid('getSelected');
            if (row) $.post(mes.handler, { method: 'DelUpdateInfo', ID: row.ID }, function (res) { $('#gridu').datagrid('reload'); });
        }
    </script>
</body>
</html>
