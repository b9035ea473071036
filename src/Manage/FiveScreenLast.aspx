<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.FiveScreenLast" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>五屏去年数据</title>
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
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/FiveScreenLastHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'StationNo',width:120">工位</th>
            <th data-options="field:'UseRate',width:120">利用率</th>
            <th data-options="field:'PassRate',width:120">合格率</th>
            <th data-options="field:'Remark1',width:120">备注</th>
            <th data-options="field:'CreateTime',width:150">创建时间</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="五屏去年数据" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <input type="hidden" name="StationNo" />
            <p>工位: <input name="StationID" class="easyui-combobox" data-options="url:'../HttpHandlers/StationHandler.ashx?method=QueryForCombobox',valueField:'StationID',textField:'StationNo'" /></p>
            <p>利用率: <input name="UseRate" /></p>
            <p>合格率: <input name="PassRate" /></p>
            <p>备注: <input name="Remark1" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/FiveScreenLastHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        $(function () { $('#f .combobox-f').combobox({ onSelect: function (s) { $('#f [name=StationNo]').val(s.StationNo); } }); });
    </script>
</body>
</html>
