<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.KeepPlan" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>保养计划</title>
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
        开始: <input name="StartTime" class="easyui-datebox" />
        结束: <input name="EndTime" class="easyui-datebox" />
        设备ID: <input name="DeviceID" />
        保养级别: <input name="KeepLevelID" class="easyui-combobox" data-options="url:'../HttpHandlers/KeepLevelHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'KeepLevelName'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/KeepPlanHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'KeepDay',width:150">保养日期</th>
            <th data-options="field:'DeviceName',width:120">设备</th>
            <th data-options="field:'DeviceID',width:260">设备ID</th>
            <th data-options="field:'KeepLevelName',width:120">保养级别</th>
            <th data-options="field:'Des',width:200">描述</th>
            <th data-options="field:'ID',width:80,formatter:recordLink">保养记录</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="保养计划" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>保养级别: <input name="KeepLevelID" class="easyui-combobox" data-options="url:'../HttpHandlers/KeepLevelHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'KeepLevelName'" /></p>
            <p>保养日期: <input name="KeepTime" class="easyui-datebox" /></p>
            <p>设备ID: <input name="DeviceID" /></p>
            <p>描述: <input name="Des" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/KeepPlanHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        mes.map = function (row) { return { KeepTime: row.KeepDay.substring(0, 10) }; };
        function recordLink(v, row) {
            return '<a href="KeepRecord.aspx?' + $.param({ KeepPlanID: row.ID, DeviceID: row.DeviceID, KeepLevelID: row.KeepLevelID, KeepTime: row.KeepDay }) + '">保养</a>';
        }
    </script>
</body>
</html>
