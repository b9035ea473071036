<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Product" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>产品</title>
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
        产品ID: <input type="text" id="lb_ID" runat="server" readonly="readonly" />
        说明书: <input type="file" id="input02" runat="server" accept=".pdf" />
        <asp:Button ID="ImportPDF" runat="server" Text="上传PDF" OnClick="ImportPDF_Click" />
        导入: <input type="file" id="input01" runat="server" />
        <asp:Button ID="ImportExcel" runat="server" Text="导入Excel" OnClick="ImportExcel_Click" />
    </form>
    <form id="q">
        存货编码: <input name="StockNo" />
        产品名称: <input name="ProductName" />
        零件号: <input name="PartNo" />
        产品类型: <input name="ProductTypeID" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductTypeHandler.ashx?method=QueryForCombobox',valueField:'ProductTypeID',textField:'ProductTypeName'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ProductHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StockNo',width:120">存货编码</th>
            <th data-options="field:'ProductName',width:120">产品名称</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'ProductTypeName',width:120">产品类型</th>
            <th data-options="field:'CarTypeName',width:120">车型</th>
            <th data-options="field:'ColorName',width:120">颜色</th>
            <th data-options="field:'PackCount',width:120">装箱数</th>
            <th data-options="field:'PDFName',width:80,formatter:pdfLink">说明书</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="产品" style="width:400px;height:600px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ProductID" />
            <p>产品类型: <input name="ProductTypeID" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductTypeHandler.ashx?method=QueryForCombobox',valueField:'ProductTypeID',textField:'ProductTypeName'" /></p>
            <p>车型: <input name="CarTypeID" class="easyui-combobox" data-options="url:'../HttpHandlers/CarTypeHandler.ashx?method=CarTypeCombo',valueField:'ID',textField:'CarTypeName'" /></p>
            <p>存货编码: <input name="StockNo" /></p>
            <p>零件名称: <input name="PartName" /></p>
            <p>产品名称: <input name="ProductName" /></p>
            <p>颜色: <input name="ColorName" class="easyui-combobox" data-options="url:'../HttpHandlers/ColorHandler.ashx?method=GetColorCombobox',valueField:'ColorCode',textField:'ColorCode'" /></p>
            <p>零件号: <input name="PartNo" /></p>
            <p>行数: <input name="Rows" /></p>
            <p>列数: <input name="Cols" /></p>
            <p>层数: <input name="Layers" /></p>
            <p>装箱数: <input name="PackCount" /></p>
            <p>装箱规格: <input name="PackCountSize" /></p>
            <p>图片路径: <input name="PicturePath" /></p>
            <p>描述: <input name="Des" /></p>
            <p>注塑: <select name="isImport"><option value="1">是</option><option value="0">否</option></select></p>
            <p>开机废品数: <input name="OpenFailNum" /></p>
            <p>质量等级: <input name="QLevel" /></p>
            <p>打印单标签: <select name="IsPrintOneTag"><option value="1">是</option><option value="0">否</option></select></p>
            <p>打印装箱单: <select name="IsPrintPackList"><option value="1">是</option><option value="0">否</option></select></p>
            <p>外供: <select name="IsSupply"><option value="1">是</option><option value="0">否</option></select></p>
            <p>一模多件: <select name="IsOneMore"><option value="1">是</option><option value="0">否</option></select></p>
            <p>返镀次数: <input name="BackPlatingNum" /></p>
            <p>电镀: <select name="IsPlating"><option value="1">是</option><option value="0">否</option></select></p>
            <p>相同件: <select name="IsSame"><option value="1">是</option><option value="0">否</option></select></p>
            <p>客户编号: <input name="CustomerNo" /></p>
            <p>车型代码: <input name="CarModelCode" /></p>
            <p>颜色代码B: <input name="ColorCodeB" /></p>
            <p>高配: <select name="IsHigh"><option value="1">是</option><option value="0">否</option></select></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/ProductHandler.ashx'; mes.key = 'ProductID'; mes.defaults = {"ProductID": "0", "isImport": 0, "IsPrintOneTag": "0", "IsPrintPackList": "0", "IsSupply": "0", "IsOneMore": "0", "IsPlating": "0", "IsSame": 0, "IsHigh": "0"};
        function pdfLink(v) { return v ? '<a href="../PDF/' + v + '" target="_blank">PDF</a>' : ''; }
        $('#grid').datagrid({ onSelect: function (i, row) { $('#lb_ID').val(row.ProductID); } });
    </script>
</body>
</html>
