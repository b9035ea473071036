<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ZPBom" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>装配工步</title>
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
        总成零件号: <input name="PartNo1" />
        子件零件号: <input name="PartNo2" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="steps()">工步</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ZPBomHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'PartNo1',width:120">总成零件号</th>
            <th data-options="field:'PartNo2',width:120">子件零件号</th>
            <th data-options="field:'MouldNo',width:120">模具号</th>
            <th data-options="field:'Step',width:60">工步</th>
            <th data-options="field:'IsScanCode',width:60">扫码</th>
            <th data-options="field:'IsPhoto',width:60">拍照</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="装配工步" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" /></p>
            <p>总成: <input name="ProductID1" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProductAll',valueField:'ProductID',textField:'ProductName'" /></p>
            <p>子件: <input name="ProductID2" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProductAll',valueField:'ProductID',textField:'ProductName'" /></p>
            <p>模具号: <input name="MouldNo" /></p>
            <p>工步: <input name="Step" /></p>
            <p>高配: <select name="IsHigh"><option value="0">否</option><option value="1">是</option></select></p>
            <p>扫码: <select name="IsCode"><option value="0">否</option><option value="1">是</option></select></p>
            <p>拍照: <select name="IsPhoto"><option value="0">否</option><option value="1">是</option></select></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <p id="steps"></p>
    <script>
        mes.handler = '../HttpHandlers/ZPBomHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0", "Step": 1, "IsHigh": 0, "IsCode": 0, "IsPhoto": 0};
        mes.map = function (row) { return { IsCode: row.IsScanCode }; };
        function steps() {
            var row = $('#grid').datagrid('getSelected');
            if (row) $.post(mes.handler, { method: 'QueryForStep', stationID: row.StationID, ProductID: row.ProductID1 }, function (list) {
                $('#steps').text($.map(list, function (s) { return s.Step + ': ' + s.PartNo; }).join('  '));
            }, 'json');
        }
    </script>
</body>
</html>
