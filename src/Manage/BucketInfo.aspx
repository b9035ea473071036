<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.BucketInfo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>漆桶</title>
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
        漆桶编码: <input name="BucketCode" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesAdd()">新增</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesEdit()">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/BucketInfoHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BucketCode',width:120">漆桶编码</th>
            <th data-options="field:'BucketName',width:120">漆桶名称</th>
            <th data-options="field:'IsUsing',width:120">启用</th>
            <th data-options="field:'CreateTime',width:150">创建时间</th>
        </tr></thead>
    </table>
    <div id="dlg" class="easyui-dialog" title="漆桶" style="width:400px;padding:10px" data-options="closed:true,buttons:'#dlgButtons'">
        <form id="f">
            <input type="hidden" name="ID" />
            <p>漆桶编码: <input name="BucketCode" /></p>
            <p>漆桶名称: <input name="BucketName" /></p>
            <p>启用: <select name="IsUsing"><option value="1">是</option><option value="0">否</option></select></p>
        </form>
    </div>
    <div id="dlgButtons"><a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesSave()">保存</a></div>
    <script>
        mes.handler = '../HttpHandlers/BucketInfoHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0", "IsUsing": 1};
    </script>
</body>
</html>
