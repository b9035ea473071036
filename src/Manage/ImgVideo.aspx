<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.ImgVideo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>图片视频</title>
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
        <input type="text" id="imgUrl" runat="server" readonly="readonly" />
        <input type="text" id="VideoUrl" runat="server" readonly="readonly" />
    </form>
    <form id="q">
        开始: <input name="StartTime" class="easyui-datebox" />
        结束: <input name="EndTime" class="easyui-datebox" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesQuery()">查询</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="mesDel()">删除</a>
    </form>
    <table id="grid" class="easyui-datagrid" style="width:100%;height:460px" data-options="url:'../HttpHandlers/ImgVideoHandler.ashx',
        queryParams:{method:'QueryList'},pagination:true,singleSelect:true,toolbar:'#q'">
        <thead><tr>
            <th data-options="field:'fileName',width:200">名称</th>
            <th data-options="field:'fileType',width:120">类型</th>
            <th data-options="field:'fileUrl',width:300,formatter:link">地址</th>
            <th data-options="field:'CreateTime',width:150">上传时间</th>
        </tr></thead>
    </table>
    <p>名称: <input id="Name" /> 图片: <input type="file" id="photo" /> 视频: <input type="file" id="video" />
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="upload('photo', '#imgUrl', 'img')">上传图片</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="upload('video', '#VideoUrl', 'video')">上传视频</a></p>
    <script>
        mes.handler = '../HttpHandlers/ImgVideoHandler.ashx'; mes.key = 'ID'; mes.defaults = {"ID": "0"};
        function link(v) { return '<a href="' + v + '" target="_blank">' + v + '</a>'; }
        function upload(field, box, type) {
            var file = $('#' + field)[0].files[0], data = new FormData();
            if (!file) return;
            data.append(field, file);
            $.ajax({ url: mes.handler, type: 'POST', data: data, processData: false, contentType: false, success: function (url) {
                if (url == '3' || url == '4' || url == '5') { $.messager.alert('提示', { '3': '文件超过 1MB', '4': '没有文件', '5': '文件类型不允许' }[url]); return; }
                $(box).val(url);
                $.post(mes.handler, { method: 'SaveInfo', Name: $('#Name').val(), fileUrl: url, fileType: type }, mesAnswer);
            } });
        }
    </script>
</body>
</html>
