<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.Bom" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>BOM</title>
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
        子零件号: <input name="PartNo2" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/BomHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'PartNo1',width:120">总成零件号</th>
            <th data-options="field:'PartNo2',width:120">子零件号</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="BOM" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="BomID" />
            <p>总成零件号: <input name="PartNo1" /></p>
            <p>子零件号: <input name="PartNo2" /></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/BomHandler.ashx'; mes.key = 'BomID'; mes.defaults = {"BomID": "0"};
    </script>
</body>
</html>
