// PriteNor ERP pages: a table of what a List action returns, a form posted to Edit, Delete by id,
// and the menu trees of the home page.
var erp = {
    request: function (method, url, body, done) {
        var request = new XMLHttpRequest();
        request.open(method, url);
        request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        // A POST carries the page's anti-forgery token, which the Edit and Delete actions check.
        if (method === 'POST') body = (body ? body + '&' : '') + '__RequestVerificationToken=' + encodeURIComponent(document.getElementsByName('__RequestVerificationToken')[0].value);
        request.onload = function () { done(request.responseText); };
        request.send(body);
    },
    text: function (value) {
        var date = /^\/Date\((-?\d+)\)\/$/.exec(value), day = date && new Date(+date[1]);
        return value == null ? '' : day ? [day.getFullYear(), ('0' + (day.getMonth() + 1)).slice(-2), ('0' + day.getDate()).slice(-2)].join('-') : String(value);
    },
    // The rows of a paged result, or the nodes of a tree with their depth.
    rows: function (data, depth, rows) {
        (data.rows || data).forEach(function (item) {
            item.depth = depth;
            rows.push(item);
            erp.rows(item.children || [], depth + 1, rows);
        });
        return rows;
    },
    button: function (row, label, click) {
        var button = document.createElement('button');
        button.textContent = label;
        button.onclick = click;
        row.insertCell().appendChild(button);
    },
    form: function (form) {
        return Array.prototype.filter.call(form.elements, function (e) { return e.name && (e.type !== 'checkbox' || e.checked); })
            .map(function (e) { return encodeURIComponent(e.name) + '=' + encodeURIComponent(e.value); }).join('&');
    },
    // options: controller, list() giving the List URL, columns, and select(id) called on Edit.
    page: function (options) {
        var form = document.getElementById('edit'), body = document.getElementById('list').tBodies[0];
        function load() {
            erp.request('GET', options.list(), null, function (text) {
                body.innerHTML = '';
                erp.rows(JSON.parse(text), 0, []).forEach(function (row) {
                    var tr = body.insertRow(), id = row.Id != null ? row.Id : row.id;
                    options.columns.forEach(function (column, i) {
                        tr.insertCell().textContent = (i ? '' : new Array(row.depth + 1).join('-- ')) + erp.text(row[column]);
                    });
                    erp.button(tr, 'Edit', function () {
                        Array.prototype.forEach.call(form.elements, function (e) { if (e.name) e.value = erp.text(row[e.name]); });
                        if (options.select) options.select(id);
                    });
                    erp.button(tr, 'Delete', function () { erp.request('POST', '/' + options.controller + '/Delete/' + id, '', load); });
                });
            });
        }
        form.onsubmit = function () {
            erp.request('POST', form.action, erp.form(form), function () { form.reset(); load(); });
            return false;
        };
        load();
        return load;
    },
    tree: function (list, menus) {
        menus.forEach(function (menu) {
            var item = document.createElement('li'), link = document.createElement(menu.Url ? 'a' : 'span');
            link.textContent = menu.Name;
            if (menu.Url) link.href = menu.Url;
            item.appendChild(link);
            if (menu.children.length) erp.tree(item.appendChild(document.createElement('ul')), menu.children);
            list.appendChild(item);
        });
    }
};
