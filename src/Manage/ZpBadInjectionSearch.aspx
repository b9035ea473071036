<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ZpBadInjectionSearch" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>装配注塑不良查询</title>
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
        条码: <input name="barcode" />
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ZpBadInjectionSearchHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BarCode',width:160">条码</th>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'BadType',width:120">不良类型</th>
            <th data-options="field:'Des',width:120">描述</th>
            <th data-options="field:'CreateTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/ZpBadInjectionSearchHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
