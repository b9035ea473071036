<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.PlatingInspection" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>电镀检测记录</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datetimebox" />
        结束: <input name="EndTime" class="easyui-datetimebox" />
        位置: <input name="position" />
        结果: <input name="inspectResult" />
        条码: <input name="barCode" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/PlatingInspectionHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'barcode',width:160">条码</th>
            <th data-options="field:'side',width:60">A/B侧</th>
            <th data-options="field:'position',width:60">位置</th>
            <th data-options="field:'workClass',width:60">班次</th>
            <th data-options="field:'productInfo',width:200">产品信息</th>
            <th data-options="field:'productOption',width:120">生产模式</th>
            <th data-options="field:'inspectResult_1',width:60">一次结果</th>
            <th data-options="field:'damnPosition_1',width:120">一次缺陷位置</th>
            <th data-options="field:'reason_1',width:120">一次缺陷原因</th>
            <th data-options="field:'createTime_1',width:150">一次时间</th>
            <th data-options="field:'inspectResult_2',width:60">二次结果</th>
            <th data-options="field:'damnPosition_2',width:120">二次缺陷位置</th>
            <th data-options="field:'reason_2',width:120">二次缺陷原因</th>
            <th data-options="field:'createTime_2',width:150">二次时间</th>
            <th data-options="field:'inspectResult_3',width:60">三次结果</th>
            <th data-options="field:'damnPosition_3',width:120">三次缺陷位置</th>
            <th data-options="field:'reason_3',width:120">三次缺陷原因</th>
            <th data-options="field:'createTime_3',width:150">三次时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/PlatingInspectionHandler.ashx'; mes.key = 'barcode'; mes.defaults = {"barcode": "0"};
    </script>
</body>
</html>
