<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.QualifiedTrendExcel" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>合格率趋势</title>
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
        A/B侧: <select name="side"><option value="">全部</option><option value="A侧">A侧</option><option value="B侧">B侧</option></select>
        产品: <input name="product" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProduct3',valueField:'ProductName',textField:'ProductName'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesReport()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="exportExcel()">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:400px" data-options="singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'productInfo',width:200">产品</th>
            <th data-options="field:'Day',width:120">日期</th>
            <th data-options="field:'InspectCount',width:120">检测数</th>
            <th data-options="field:'PassCount',width:120">合格数</th>
            <th data-options="field:'Rate',width:120">一次合格率(%)</th>
        </tr></thead>
    </table>
    <script>mes.handler = '../HttpHandlers/QualifiedTrendExcelHandler.ashx';
        function exportExcel() { var q = mesForm('#q'); location.href = mes.handler + '?' + $.param({ method: 'QueryExcel', StartTime: q.StartTime, EndTime: q.EndTime, position: q.side, product: q.product }); }</script>
</body>
</html>
