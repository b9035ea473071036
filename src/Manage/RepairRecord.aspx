<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.RepairRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>维修记录</title>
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
            <th data-options="field:'StartTime',width:150">开始</th>
            <th data-options="field:'EndTime',width:150">结束</th>
            <th data-options="field:'DownMinutes',width:120">时长(分钟)</th>
            <th data-options="field:'DownReason',width:120">原因</th>
            <th data-options="field:'Des',width:120">描述</th>
            <th data-options="field:'Remark1',width:120">备注</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/RepairRecordHandler.ashx';</script>
</body>
</html>
