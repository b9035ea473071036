<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ProductColor" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>产品颜色</title>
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
        产品: <input name="ProductID" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProductAll',valueField:'ProductID',textField:'ProductName'" />
        颜色: <input name="ColorID" class="easyui-combobox" data-options="url:'../HttpHandlers/ColorHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'ColorCode'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ProductColorHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'ProductName',width:120">产品名称</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'ColorCode',width:120">颜色</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="产品颜色" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>产品: <input name="ProductID" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProductAll',valueField:'ProductID',textField:'ProductName'" /></p>
            <p>颜色: <input name="ColorID" class="easyui-combobox" data-options="url:'../HttpHandlers/ColorHandler.ashx?method=QueryForCombobox',valueField:'ID',textField:'ColorCode'" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/ProductColorHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
