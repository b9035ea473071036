<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.MaterialAvailabilityMonth" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>月材料利用率</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../node_modules/echarts/dist/echarts.min.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server"></form>
    <form id="q">
        日期: <input name="StartTime" class="easyui-datebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesReport()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <div id="chart" style="width:100%;height:320px"></div>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:400px" data-options="singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'Qty',width:120">数量</th>
            <th data-options="field:'PartWeight',width:120">制品重量</th>
            <th data-options="field:'JK_Weight',width:120">浇口重量</th>
            <th data-options="field:'Waste_Weight',width:120">废料重量</th>
            <th data-options="field:'Rate',width:120">利用率(%)</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/MaterialAvailabilityMonthHandler.ashx';</script>
</body>
</html>
