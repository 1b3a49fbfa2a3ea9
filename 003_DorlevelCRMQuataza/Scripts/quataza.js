// The client side of the portal's pages, the least that the controllers' replies need:
// - forms marked "ajax" post in the background; a v2 reply {Model, Notifications, Redirect} is shown
//   or followed, a JavaScript reply is run, an HTML reply replaces the form's window or container;
// - Dorlevel.Window shows a page (links marked "window") over the current one;
// - $net.jgrid(name) fills the table of that grid from its data-url (v2 {Model: {Items, Total}} or
//   v1 {data, total}), one cell per th with data-field (a dotted path reads a nested value, a v1 date
//   "/Date(ms)/" is shown as a date), linking a
//   cell where the th has data-link (shown as the th's data-text where it has one; a cell that shows its own
//   value is left empty where that is 0 or empty, as an announcement without a document);
// - inputs with data-lookup-url (Html.NLookUp) offer what the lookup action answers for the typed text.
var Dorlevel = Dorlevel || {};

Dorlevel.request = function (method, url, body, done) {
    var xhr = new XMLHttpRequest();
    xhr.open(method, url);
    xhr.setRequestHeader("X-Requested-With", "XMLHttpRequest");
    xhr.onload = function () {
        // A post answered with a plain redirect (RedirectToAction) moves the page to where it led.
        if (method === "POST" && xhr.responseURL && xhr.responseURL !== new URL(url, location.href).href) {
            window.location = xhr.responseURL;
            return;
        }
        done(xhr.responseText, xhr.getResponseHeader("Content-Type") || "", xhr.status);
    };
    xhr.send(body || null);
};

Dorlevel.showNotifications = function (notifications, place) {
    var box = place && place.querySelector(".notifications") || document.querySelector(".notifications");
    var texts = (notifications || []).map(function (n) { return n.Message; });
    if (!box) {
        if (texts.length) alert(texts.join("\n"));
        return;
    }
    box.innerHTML = "";
    (notifications || []).forEach(function (n) {
        var line = document.createElement("div");
        line.className = (n.Type || "").toLowerCase();
        line.textContent = n.Message;
        box.appendChild(line);
    });
};

// Handles a reply to a background request made from the element "from" (a form or a window).
Dorlevel.reply = function (text, type, from) {
    if (type.indexOf("json") >= 0) {
        var reply = JSON.parse(text);
        if (reply.Redirect) {
            window.location = reply.Redirect;
            return;
        }
        // A model that carries its own notifications (a ModelDto) is answered without separate ones.
        var notifications = reply.Notifications && reply.Notifications.length ? reply.Notifications
            : reply.Model && reply.Model.Notifications || [];
        Dorlevel.showNotifications(notifications, from);
        if (!notifications.length && from && from.getAttribute("data-done") !== null)
            eval(from.getAttribute("data-done"));
    } else if (type.indexOf("javascript") >= 0) {
        eval(text);
    } else {
        var target = from && from.closest && from.closest("div.window, [data-container]") || from;
        target.innerHTML = text;
        Dorlevel.bind(target);
        // grids that came with the HTML (a picker window's list) are filled at once
        $net.jgrid.loadAll(target);
    }
};

Dorlevel.Window = {
    open: function (url) {
        Dorlevel.request("GET", url, null, function (text, type) {
            var window = document.createElement("div");
            window.className = "window";
            document.body.appendChild(window);
            Dorlevel.reply(text, type, window);
        });
        return false;
    },
    close: function () {
        var windows = document.querySelectorAll("div.window");
        if (windows.length) windows[windows.length - 1].remove();
        $net.jgrid.loadAll();
    }
};
var dorlevelUiWindow = Dorlevel.Window;

var $net = {
    jgrid: function (name) {
        var table = document.querySelector("table[data-grid='" + name + "']");
        return {
            load: function (page) {
                if (!table) return;
                var url = table.getAttribute("data-url");
                var query = (table.getAttribute("data-query") || "") + "&page=" + (page || 1) + "&size=" + (table.getAttribute("data-size") || 20);
                Dorlevel.request("GET", url + (url.indexOf("?") < 0 ? "?" : "&") + query, null, function (text) {
                    var reply = JSON.parse(text);
                    var items = reply.Model ? reply.Model.Items : reply.data;
                    var heads = table.querySelectorAll("th[data-field]");
                    var body = table.tBodies[0] || table.appendChild(document.createElement("tbody"));
                    body.innerHTML = "";
                    (items || []).forEach(function (item) {
                        var row = body.insertRow();
                        Array.prototype.forEach.call(heads, function (head) {
                            var value = head.getAttribute("data-field").split(".").reduce(function (v, name) { return v == null ? v : v[name]; }, item);
                            var date = /^\/Date\((-?\d+)\)\/$/.exec(value);
                            if (date) value = new Date(parseInt(date[1], 10)).toLocaleString("tr-TR");
                            var cell = row.insertCell();
                            var link = head.getAttribute("data-link");
                            if (link && (value || head.hasAttribute("data-text"))) {
                                var a = document.createElement("a");
                                a.href = link.replace(/\{(\w+)\}/g, function (m, field) { return encodeURIComponent(item[field]); });
                                if (head.hasAttribute("data-window")) a.className = "window";
                                a.textContent = head.getAttribute("data-text") || (value == null ? "" : value);
                                cell.appendChild(a);
                            } else {
                                cell.textContent = value == null || link ? "" : value;
                            }
                        });
                    });
                    Dorlevel.bind(body);
                });
            }
        };
    }
};
// Fills every grid below root (the whole page without one).
$net.jgrid.loadAll = function (root) {
    Array.prototype.forEach.call((root || document).querySelectorAll("table[data-grid]"), function (table) {
        $net.jgrid(table.getAttribute("data-grid")).load();
    });
};

Dorlevel.lookup = function (input) {
    var list = document.createElement("datalist");
    list.id = input.id + "_List";
    input.setAttribute("list", list.id);
    input.parentNode.insertBefore(list, input.nextSibling);
    var found = [];
    input.addEventListener("input", function () {
        var chosen = found.filter(function (item) { return item.text === input.value; })[0];
        document.getElementById(input.getAttribute("data-lookup-value")).value = chosen ? chosen.value : "";
        if (chosen) return;
        var url = input.getAttribute("data-lookup-url") + "?text=" + encodeURIComponent(input.value) + "&keyword=" + encodeURIComponent(input.value);
        var parent = input.getAttribute("data-lookup-parent");
        if (parent) {
            var parentValue = document.getElementsByName(parent)[0].value;
            url += "&parentValue=" + encodeURIComponent(parentValue) + "&parentId=" + encodeURIComponent(parentValue);
        }
        Dorlevel.request("GET", url, null, function (text) {
            var reply = JSON.parse(text);
            var items = reply.Model ? reply.Model.Items || reply.Model : reply.data || reply;
            var columns = (input.getAttribute("data-lookup-columns") || "Code;Name").split(";");
            found = (items || []).map(function (item) {
                return { value: item[columns[0]] !== undefined ? item[columns[0]] : item.Value, text: String(item[columns[1]] !== undefined ? item[columns[1]] : item.Text) };
            });
            list.innerHTML = "";
            found.forEach(function (item) {
                var option = document.createElement("option");
                option.value = item.text;
                list.appendChild(option);
            });
        });
    });
};

Dorlevel.bind = function (root) {
    Array.prototype.forEach.call(root.querySelectorAll("form.ajax"), function (form) {
        form.addEventListener("submit", function (e) {
            e.preventDefault();
            var data = new FormData(form);
            if (e.submitter && e.submitter.name) data.append(e.submitter.name, e.submitter.value);
            Dorlevel.request(form.method.toUpperCase(), e.submitter && e.submitter.hasAttribute("formaction") ? e.submitter.formAction : form.action, data, function (text, type) {
                Dorlevel.reply(text, type, form);
            });
        });
    });
    Array.prototype.forEach.call(root.querySelectorAll("a.window"), function (a) {
        a.addEventListener("click", function (e) {
            e.preventDefault();
            Dorlevel.Window.open(a.href);
        });
    });
    Array.prototype.forEach.call(root.querySelectorAll("input[data-lookup-url]"), Dorlevel.lookup);
    Array.prototype.forEach.call(root.querySelectorAll("input[type=file][data-upload]"), Dorlevel.upload);
};

// A file input with data-upload sends the chosen file to the upload handler (data-upload-url) and
// puts the name it answers into the field that data-upload names; with data-upload-image the file
// is kept as a picture and the field gets its address (handler?file=name). data-upload-done is run
// then, with the answered name and the field's value (value) at hand.
Dorlevel.upload = function (input) {
    input.addEventListener("change", function () {
        var data = new FormData();
        data.append("file", input.files[0]);
        var url = input.getAttribute("data-upload-url");
        var image = input.hasAttribute("data-upload-image");
        Dorlevel.request("POST", url + (image ? "?image=1" : ""), data, function (name) {
            var value = image ? url + "?file=" + encodeURIComponent(name) : name;
            document.getElementsByName(input.getAttribute("data-upload"))[0].value = value;
            if (input.hasAttribute("data-upload-done")) eval(input.getAttribute("data-upload-done"));
        });
    });
};

// Replies of the contact, project and visit forms: their window closes and the page's grids reload.
function editCompleted() { Dorlevel.Window.close(); }
function ContactAdded(id, name) { Dorlevel.Window.close(); }
function ContactOperationCompleted() { Dorlevel.Window.close(); }
function LoadContactPart() { $net.jgrid.loadAll(); }

document.addEventListener("DOMContentLoaded", function () {
    Dorlevel.bind(document);
    $net.jgrid.loadAll();
});
