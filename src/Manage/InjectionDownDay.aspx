<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.InjectionDownDay" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>日停机</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server"></form>
    <form id="q">
        日期: <input name="StartTime" class="easyui-datebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesReport()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:400px" data-options="singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'DownType',width:120">停机类型</th>
            <th data-options="field:'DownMinutes',width:120">停机时长(分钟)</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/InjectionDownDayHandler.ashx';</script>
</body>
</html>
