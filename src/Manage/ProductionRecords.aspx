<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ProductionRecords" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>产品注塑记录</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server"></form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesReport()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:400px" data-options="singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'ProductName',width:120">产品名称</th>
            <th data-options="field:'Qty',width:120">数量</th>
            <th data-options="field:'RealCycle',width:120">实际节拍</th>
            <th data-options="field:'JK_Weight',width:120">浇口重量</th>
            <th data-options="field:'Waste_Weight',width:120">废料重量</th>
            <th data-options="field:'CreateTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/ProductionRecordsHandler.ashx';</script>
</body>
</html>
