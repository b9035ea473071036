<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>漆桶状态</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../Scripts/mes.js"></script>
</head>
<body>
    <form id="q">
        漆桶编码: <input name="bucketCode" />
        油漆编码: <input name="paintCode" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/BucketStateHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'BucketCode',width:120">漆桶编码</th>
            <th data-options="field:'PaintCode',width:120">油漆编码</th>
            <th data-options="field:'State',width:120">状态</th>
            <th data-options="field:'UpdateTime',width:150">更新时间</th>
        </tr></thead>
    </table>
    <script>
        mes.handler = '../HttpHandlers/BucketStateHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
    </script>
</body>
</html>
