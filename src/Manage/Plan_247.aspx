<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Plan_247" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>247计划</title>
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
        导入: <input type="file" id="input01" runat="server" />
        <asp:Button ID="ImportExcel" runat="server" Text="导入Excel" OnClick="ImportExcel_Click" />
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        订单号: <input name="OrderNo" class="easyui-combobox" data-options="url:'../HttpHandlers/Plan_247Handler.ashx?method=SearchOrderNo',valueField:'OrderNo',textField:'OrderNo'" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="nextItem()">下一项次</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/Plan_247Handler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'OrderNo',width:120">订单号</th>
            <th data-options="field:'Item',width:60">项次</th>
            <th data-options="field:'PartNo',width:120">零件号</th>
            <th data-options="field:'OrderCount',width:120">计划数</th>
            <th data-options="field:'LyCount',width:120">领用数</th>
            <th data-options="field:'CompleteCount',width:120">完成数</th>
            <th data-options="field:'RepairCount',width:120">返修数</th>
            <th data-options="field:'ScrapCount1',width:120">报废数1</th>
            <th data-options="field:'ScrapCount2',width:120">报废数2</th>
            <th data-options="field:'IsFinish',width:60">完成</th>
            <th data-options="field:'Des',width:120">描述</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="247计划" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>订单号: <input name="OrderNo" class="easyui-combobox" data-options="url:'../HttpHandlers/Plan_247Handler.ashx?method=QueryForComboboxOrderNo',valueField:'OrderNo',textField:'OrderNo'" /></p>
            <p>项次: <input name="Item" /></p>
            <p>零件号: <input name="PartNo" class="easyui-combobox" data-options="url:'../HttpHandlers/ProductHandler.ashx?method=GetComboboxProductAll',valueField:'PartNo',textField:'ProductName'" /></p>
            <p>计划数: <input name="OrderCount" /></p>
            <p>描述: <input name="Des" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <p>不符查询: <input id="plan" class="easyui-combobox" style="width:240px" data-options="url:'../HttpHandlers/Plan_247Handler.ashx?method=QueryForCombobox',
        valueField:'ID',textField:'OrderNo',formatter:function(r){return r.OrderNo+'-'+r.Item+' '+r.PartNo;},onSelect:mistake" /> <span id="mistake"></span></p>
    <script>
        mes.handler = '../HttpHandlers/Plan_247Handler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        function nextItem() {
            $.post(mes.handler, { method: 'QueryForItem', OrderNo: mesForm('#f').OrderNo }, function (max) { $('#f [name=Item]').val(parseInt(max) + 1); });
        }
        function mistake(plan) {
            $.post(mes.handler, { method: 'GetMistake', ID: plan.ID }, function (rows) { $('#mistake').text(rows.length ? '不符数: ' + rows[0].Mistake : ''); }, 'json');
        }
    </script>
</body>
</html>
