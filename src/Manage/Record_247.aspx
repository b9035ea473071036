<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Record_247" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>247装箱记录</title>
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
        箱号: <input name="BoxNo" />
        零件号1: <input name="PartNo1" />
        零件号2: <input name="PartNo2" />
        订单号: <input name="OrderNo" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/Record_247Handler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BoxNo',width:120">箱号</th>
            <th data-options="field:'PartNo1',width:120">零件号1</th>
            <th data-options="field:'PartNo2',width:120">零件号2</th>
            <th data-options="field:'OrderNo',width:120">订单号</th>
            <th data-options="field:'CreateTime',width:150">时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/Record_247Handler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
