<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.LogSearch" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>日志查询</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMessage" runat="server" />
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
    <div id="tb">
        开始: <input id="StartTime" class="easyui-datebox" />
        结束: <input id="EndTime" class="easyui-datebox" />
        操作: <input id="Op" class="easyui-textbox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="query()">查询</a>
    </div>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/LogHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#tb'">
        <thead><tr>
            <th data-options="field:'CreateTime',width:150">时间</th>
            <th data-options="field:'Op',width:300">操作</th>
            <th data-options="field:'Content',width:600">内容</th>
        </tr></thead>
    </table>
    <script>
        function query() {
            $('#grid').datagrid('load', { method: 'QueryList', StartTime: $('#StartTime').datebox('getValue'),
                EndTime: $('#EndTime').datebox('getValue'), Op: $('#Op').textbox('getValue') });
        }
    </script>
</body>
</html>
