<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ModelChangeRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>换模记录</title>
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
        模具: <input name="ModelId" class="easyui-combobox" data-options="url:'../HttpHandlers/ModelInfoHandler.ashx?method=GetComboboxDataForModelNo',valueField:'ID',textField:'ModelNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesReport()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:400px" data-options="singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'StartTime',width:150">开始</th>
            <th data-options="field:'EndTime',width:150">结束</th>
            <th data-options="field:'DownMinutes',width:120">时长(分钟)</th>
            <th data-options="field:'ChangeMould',width:120">标准时长(分钟)</th>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'ModelNo',width:120">模具编号</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/ModelChangeRecordHandler.ashx';</script>
</body>
</html>
