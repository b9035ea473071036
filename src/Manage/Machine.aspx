<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Machine" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>机台</title>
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
        机台号: <input name="MachineNo" class="easyui-combobox" data-options="url:'../HttpHandlers/MachineHandler.ashx?method=QueryForCombobox',valueField:'MachineNo',textField:'MachineNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/MachineHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'MachineNo',width:120">机台号</th>
            <th data-options="field:'Des',width:200">描述</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="机台" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="MachineID" />
            <p>机台号: <input name="MachineNo" /></p>
            <p>描述: <input name="Des" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/MachineHandler.ashx'; mes.key = 'MachineID'; mes.defaults = {"MachineID": "0"};
    </script>
</body>
</html>
