<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.BarCodeRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>条码记录</title>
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
        工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" />
        条码: <input name="barcode" />
        开始: <input name="startTime" class="easyui-datetimebox" />
        结束: <input name="endTime" class="easyui-datetimebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/BarCodeReportnHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BarCode',width:160">条码</th>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'CreateTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/BarCodeReportnHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
