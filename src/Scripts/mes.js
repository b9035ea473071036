// Shared by the grid screens: datagrid #grid fed by the handler's mes.list (QueryList) with the query form #q,
// edit dialog #dlg with form #f whose named inputs post to SaveInfo; mes.key names the key, mes.defaults a new row.
var mes = { handler: '', key: '', defaults: {}, map: null, list: 'QueryList' };
function mesForm(sel) {
    var d = {};
    $.each($(sel).serializeArray(), function (i, f) { d[f.name] = f.value; });
    return d;
}
function mesQuery() { $('#grid').datagrid('load', $.extend({ method: mes.list }, mesForm('#q'))); }
function mesAdd() {
    $('#f').form('clear').form('load', mes.defaults);
    $('#dlg').dialog('open');
}
function mesEdit() {
    var row = $('#grid').datagrid('getSelected');
    if (!row) return;
    $('#f').form('clear').form('load', $.extend({}, row, mes.map ? mes.map(row) : {}));
    $('#dlg').dialog('open');
}
function mesAnswer(res) {
    // "true", a new row's ID (products) or {"IsSuccess":true} (car types)
    if (res == 'true' || /^[0-9a-f-]{36}$/i.test(res) || res.indexOf('"IsSuccess":true') >= 0) { $('#dlg').dialog('close'); mesQuery(); }
    else $.messager.alert('提示', res == 'false' ? '操作失败' : res);
}
function mesExport(method) { location.href = mes.handler + '?' + $.param($.extend({ method: method }, mesForm('#q'))); }
function mesSave() { $.post(mes.handler, $.extend({ method: 'SaveInfo' }, mesForm('#f')), mesAnswer); }
function mesDel() {
    var row = $('#grid').datagrid('getSelected'), d = { method: 'DelInfo' };
    if (!row) return;
    d[mes.key] = row[mes.key];
    $.messager.confirm('提示', '确定删除?', function (ok) { if (ok) $.post(mes.handler, d, mesAnswer); });
}
// Report screens: a page [WebMethod] answers {"d":"<json>"}; mesReport fills #grid (and #chart from GetBarDate) with the form #q.
function mesCall(method, data, done) {
    $.ajax({ type: 'POST', url: location.pathname.split('/').pop() + '/' + method, data: JSON.stringify(data),
        contentType: 'application/json; charset=utf-8', dataType: 'json', success: function (r) { done(r.d ? JSON.parse(r.d) : []); } });
}
function mesReport() {
    var q = mesForm('#q');
    mesCall('GetDate', q, function (rows) { $('#grid').datagrid('loadData', rows); });
    if ($('#chart').length) mesCall('GetBarDate', q, function (m) {
        echarts.init($('#chart')[0]).setOption({ title: { text: m.text, subtext: m.subtext }, tooltip: {},
            xAxis: { data: m.categories }, yAxis: {}, series: [{ type: 'bar', data: m.data }] });
    });
}
// Check sheets: one row per item with a result box; the answer posts as [{"ID":..,"Result":..}].
function mesItems(rows, label) {
    $('#items').empty();
    $.each(rows, function (i, r) {
        $('<tr><td></td><td><input class="result" /></td></tr>').attr('data-id', r.ID).appendTo('#items')
            .find('td:first').text(r[label]).end().find('input').val(r.Result || '');
    });
}
function mesResults() {
    return JSON.stringify($('#items tr').map(function () { return { ID: $(this).attr('data-id'), Result: $(this).find('input').val() }; }).get());
}
