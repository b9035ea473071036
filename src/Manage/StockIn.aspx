<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.StockIn" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>喷涂入库</title>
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
        班次: <input name="workClass" />
        颜色: <input name="color" />
        产品信息: <input name="productInfo" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/StockInHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'barcode',width:160">条码</th>
            <th data-options="field:'workClass',width:120">班次</th>
            <th data-options="field:'productInfo',width:200">产品信息</th>
            <th data-options="field:'color',width:120">颜色</th>
            <th data-options="field:'createTime',width:150">入库时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/StockInHandler.ashx'; mes.key = 'barcode'; mes.defaults = {"barcode": "0"};
    </script>
</body>
</html>
