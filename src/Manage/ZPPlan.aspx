<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ZPPlan" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>装配计划</title>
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
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        零件号: <input name="PartNo" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('ExportExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ZPPlanHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'OrderNo',width:120">计划编号</th>
            <th data-options="field:'Item',width:60">序号</th>
            <th data-options="field:'ProductName',width:120">产品名称</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'OrderCount',width:120">计划数量</th>
            <th data-options="field:'ProductCount',width:120">生产数量</th>
            <th data-options="field:'OrderDate',width:150">装配日期</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="装配计划" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>零件号: <input name="PartNo" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProduct4',valueField:'PartNo',textField:'ProductName'" /></p>
            <p>计划数量: <input name="OrderCount" /></p>
            <p>装配日期: <input name="OrderDate" class="easyui-datebox" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/ZPPlanHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        mes.map = function (row) { return { OrderDate: (row.OrderDate || '').substring(0, 10) }; };
    </script>
</body>
</html>
