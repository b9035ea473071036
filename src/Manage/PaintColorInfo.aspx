<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.PaintColorInfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>油漆色号</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:Label ID="lblMessage" runat="server" />
        <input type="text" id="UserID" runat="server" style="display:none" />
        <asp:Label ID="Label1" runat="server" Text="导入 (Sheet1: 颜色, 油漆件零件号, 塑件存货代码):" />
        <input type="file" id="input01" runat="server" />
        <asp:Button ID="ImportExcel" runat="server" Text="导入Excel" OnClick="ImportExcel_Click" />
    </form>
    <form id="q">
        塑件存货代码: <input name="StockNo" />
        油漆件零件号: <input name="Paint_No" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="exportExcel()">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/PaintColorInfoHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'Color',width:120">颜色</th>
            <th data-options="field:'Paint_No',width:120">油漆件零件号</th>
            <th data-options="field:'StockNo',width:120">塑件存货代码</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="油漆色号" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>颜色: <input name="Color" /></p>
            <p>油漆件零件号: <input name="Paint_No" /></p>
            <p>塑件存货代码: <input name="StockNo" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/PaintColorInfoHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        function exportExcel() { var q = mesForm('#q'); location.href = mes.handler + '?' + $.param({ method: 'QueryExcel', StockNo: q.StockNo, PaintNo: q.Paint_No }); }
    </script>
</body>
</html>
