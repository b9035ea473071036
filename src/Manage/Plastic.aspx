<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Plastic" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>注塑件设置</title>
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
        存货编码: <input name="StockNo" />
        零件号: <input name="PartNo" />
        工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/PlasticHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'CycleTime',width:120">节拍</th>
            <th data-options="field:'IsBackup',width:120">备用</th>
            <th data-options="field:'Weight',width:120">重量</th>
            <th data-options="field:'OpenDebugTime',width:120">开机调试时间</th>
            <th data-options="field:'PrinterNo',width:120">打印机</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="注塑件设置" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>存货编码: <input name="StockNo" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProduct2',valueField:'StockNo',textField:'StockNo'" /></p>
            <p>零件号: <input name="PartNo" /></p>
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" /></p>
            <p>节拍: <input name="CycleTime" /></p>
            <p>备用: <select name="IsBackup"><option value="0">否</option><option value="1">是</option></select></p>
            <p>重量: <input name="Weight" /></p>
            <p>开机调试时间: <input name="OpenDebugTime" /></p>
            <p>打印机: <input name="PrinterNo" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/PlasticHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0", "IsBackup": 0};
    </script>
</body>
</html>
