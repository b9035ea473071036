<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>上线记录</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="q">
        开始: <input name="startTime" class="easyui-datetimebox" />
        结束: <input name="endTime" class="easyui-datetimebox" />
        标记: <select name="flag"><option value="0">0</option><option value="1">1</option></select>
        条码: <input name="barCode" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesExport('QueryExcel')">导出</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ChaimUpRecordHandler.ashx',
        queryParams:{method:'QueryList',flag:0},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BarCode',width:160">条码</th>
            <th data-options="field:'Flag',width:120">标记</th>
            <th data-options="field:'CreateTime',width:150">上线时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/ChaimUpRecordHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
