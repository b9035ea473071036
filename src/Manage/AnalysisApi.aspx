<%@ Page Language="C#" AutoEventWireup="true" Inherits="MESWebSite.Manage.AnalysisApi" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>外观分析</title>
    <link rel="stylesheet" href="../node_modules/jquery-easyui/css/easyui.css" />
    <script src="../node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="../node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
    <script src="../node_modules/echarts/dist/echarts.min.js"></script>
    <script src="../Scripts/mes.js"></script>
    <style>.chart { width: 400px; height: 280px; display: inline-block; } td { border: 1px solid #ccc; padding: 4px; }</style>
</head>
<body>
    <form id="form1" runat="server"></form>
    <form id="q">
        A/B侧: <select name="side"><option>A侧</option><option>B侧</option></select>
        产品: <input name="ProductName" />
        缺陷: <select name="reason"><option>颗粒</option><option>流挂</option><option>遮盖不良</option><option>其他</option></select>
        <a href="javascript:void(0)" class="easyui-linkbutton" onclick="analyse()">分析</a>
    </form>
    <table><tr id="lineTable"></tr></table>
    <div id="line" class="chart" style="width:800px"></div>
    <div id="bars"></div>
    <div id="pies"></div>
    <script>
        function chart(parent, option) {
            var div = $('<div class="chart"></div>').appendTo(parent);
            echarts.init(div[0]).setOption(option);
        }
        function analyse() {
            var q = mesForm('#q'), sp = { side: q.side, ProductName: q.ProductName };
            var parts = ['S前保', 'S后保', 'AMG前保', 'AMG后保', 'S左门槛', 'S右门槛', 'AMG左门槛', 'AMG右门槛'];
            mesCall('GetLineTable', sp, function (cells) {
                $('#lineTable').empty();
                $.each(cells, function (i, c) { $('<td></td>').text(parts[i] + ': ' + c).appendTo('#lineTable'); });
            });
            mesCall('GetLineData', sp, function (m) {
                echarts.init($('#line')[0]).setOption({ title: { text: m.text, subtext: m.subtext }, tooltip: {},
                    xAxis: { data: m.categories }, yAxis: {}, series: [{ type: 'line', data: $.map(m.data, parseFloat) }] });
            });
            mesCall('GetBarDate', sp, function (list) {
                $('#bars').empty();
                $.each(list, function (i, m) { chart('#bars', { title: { text: m.text, subtext: m.subtext }, tooltip: {},
                    xAxis: { data: m.categories }, yAxis: {}, series: [{ type: 'bar', data: m.data }] }); });
            });
            mesCall('GetPieData', { reason: q.reason, ProductName: q.ProductName }, function (list) {
                $('#pies').empty();
                $.each(list, function (i, m) { chart('#pies', { title: { text: m.text }, tooltip: {}, series: [{ type: 'pie', data: m.data }] }); });
            });
        }
    </script>
</body>
</html>
