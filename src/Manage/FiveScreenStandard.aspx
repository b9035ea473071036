<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.FiveScreenStandard" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>五屏标准</title>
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
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/FiveScreenStandardHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'Name',width:120">名称</th>
            <th data-options="field:'LastYear',width:120">去年</th>
            <th data-options="field:'Jan',width:60">Jan</th>
            <th data-options="field:'Feb',width:60">Feb</th>
            <th data-options="field:'Mar',width:60">Mar</th>
            <th data-options="field:'Apr',width:60">Apr</th>
            <th data-options="field:'May',width:60">May</th>
            <th data-options="field:'Jun',width:60">Jun</th>
            <th data-options="field:'Jul',width:60">Jul</th>
            <th data-options="field:'Aug',width:60">Aug</th>
            <th data-options="field:'Sept',width:60">Sept</th>
            <th data-options="field:'Oct',width:60">Oct</th>
            <th data-options="field:'Nov',width:60">Nov</th>
            <th data-options="field:'Dec',width:60">Dec</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="五屏标准" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>名称: <input name="Name" /></p>
            <p>去年: <input name="LastYear" /></p>
            <p>Jan: <input name="Jan" /></p>
            <p>Feb: <input name="Feb" /></p>
            <p>Mar: <input name="Mar" /></p>
            <p>Apr: <input name="Apr" /></p>
            <p>May: <input name="May" /></p>
            <p>Jun: <input name="Jun" /></p>
            <p>Jul: <input name="Jul" /></p>
            <p>Aug: <input name="Aug" /></p>
            <p>Sept: <input name="Sept" /></p>
            <p>Oct: <input name="Oct" /></p>
            <p>Nov: <input name="Nov" /></p>
            <p>Dec: <input name="Dec" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/FiveScreenStandardHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0", "LastYear": 0, "Jan": 0, "Feb": 0, "Mar": 0, "Apr": 0, "May": 0, "Jun": 0, "Jul": 0, "Aug": 0, "Sept": 0, "Oct": 0, "Nov": 0, "Dec": 0};
    </script>
</body>
</html>
