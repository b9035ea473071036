<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.InjectionRecord" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>注塑记录</title>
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
        <input type="text" id="PartNo" runat="server" style="display:none" />
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/InjectionRecordHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'RecordDate',width:150">日期</th>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'workClass',width:120">班次</th>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'JK_Weight',width:120">浇口重量</th>
            <th data-options="field:'Waste_Weight',width:120">废料重量</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="注塑记录" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" /></p>
            <p>班次: <input name="workClass" /></p>
            <p>日期: <input name="RecordDate" class="easyui-datetimebox" /></p>
            <p>存货编码: <input name="StockNo" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxDataForStockNo',valueField:'StockNo',textField:'StockNo'" /></p>
            <p>零件号: <input name="PartNo" /></p>
            <p>浇口重量: <input name="JK_Weight" /></p>
            <p>废料重量: <input name="Waste_Weight" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/InjectionRecordHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
