<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.PlaitingInspectionRepair" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>返修记录</title>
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
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        结果: <input name="inspectResult" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="exportExcel()">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/PaintingInspectionRepair.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'barcode',width:160">条码</th>
            <th data-options="field:'side',width:60">A/B侧</th>
            <th data-options="field:'position',width:120">位置</th>
            <th data-options="field:'productInfo',width:200">产品信息</th>
            <th data-options="field:'InspectTimes',width:120">检测次数</th>
            <th data-options="field:'inspectResult',width:120">结果</th>
            <th data-options="field:'damnPosition',width:120">缺陷位置</th>
            <th data-options="field:'reason',width:120">缺陷原因</th>
            <th data-options="field:'createTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/PaintingInspectionRepair.ashx'; mes.key = 'barcode'; mes.defaults = {"barcode": "0"};
        function exportExcel() { location.href = '../HttpHandlers/PlaitingInspectionRepairHandler.ashx?' + $.param($.extend({ method: 'QueryExcel' }, mesForm('#q'))); }
    </script>
</body>
</html>
