<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.FiveScreen" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>五屏显示</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/jquery-easyui/locale/easyui-lang-zh_CN.js"></script>
    <script src="../node_modules/echarts/dist/echarts.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblMessage" runat="server" />
        <input type="text" id="UserID" runat="server" style="display:none" />
    </form>
    <p>名称: <input id="TableName" /> <a href="javascript:void(0)" class="easyui-linkbutton" onclick="show()">显示</a> <span id="time"></span></p>
    <div id="chart" style="width:100%;height:400px"></div>
    <script>
        function show() {
            $.ajax({ type: 'POST', url: 'FiveScreen.aspx/GetDate', data: JSON.stringify({ TableName: $('#TableName').val() }),
                contentType: 'application/json; charset=utf-8', dataType: 'json', success: function (r) {
                    var m = r.d;
                    if (!m) { $('#time').text('无数据'); return; }
                    $('#time').text(new Date(parseInt(m.CreateTime.substr(6))).toLocaleString());
                    echarts.init($('#chart')[0]).setOption({ title: { text: m.TableName }, tooltip: {}, xAxis: { data: m.Categories.split(',') }, yAxis: {},
                        series: [{ type: 'bar', data: m.DataValue.split(',') }] });
                } });
        }
    </script>
</body>
</html>
