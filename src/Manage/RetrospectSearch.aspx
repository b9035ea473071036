<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.RetrospectSearch" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>追溯查询</title>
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
        条码: <input name="barcode" />
        开始: <input name="startTime" class="easyui-datetimebox" />
        结束: <input name="endTime" class="easyui-datetimebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/RetrospectSearchHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BarCode',width:160">条码</th>
            <th data-options="field:'Process',width:120">工序</th>
            <th data-options="field:'Info',width:200">信息</th>
            <th data-options="field:'CreateTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/RetrospectSearchHandler.ashx'; mes.key = 'BarCode'; mes.defaults = {"BarCode": "0"};
    </script>
</body>
</html>
