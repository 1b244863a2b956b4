// Client script of the Combobox server control: opens the list of options, lets the user pick one
// or type with suggestions, and keeps the textbox and the hidden field that the form posts back.

// The page script of each combobox waits until this is defined.
var o_lb = true;

function oboutCombobox(id, value, text, innerWidth, width, autoCloseEnable, expanded, cols, rowsNeeded,
                       textboxId, hiddenId, buttonDownId, buttonUpId, buttonDownOverUrl, buttonUpOverUrl,
                       cssOption, cssOptionOver, cssButton, cssButtonOver, cssOptionIcon,
                       validate, autoValidate, readOnly, enabled, mode, openOnSuggest, sort, alignContainer,
                       onClientKeyPress, onClientOpen, onClientClose, onAjaxError, ajaxMethod, valuesNumbers)
{
    // The server already renders the widths, rows, icons, sort order, mode and read-only textbox;
    // each encoded value decodes by itself, so the values' numbers are not needed either.
    this.version = "2.0.1";
    this.id = id;
    this.value = value;
    this.text = text;
    this.autoCloseEnable = autoCloseEnable;
    this.expanded = expanded;
    this.cols = cols;
    this.buttonDownOverUrl = buttonDownOverUrl;
    this.buttonUpOverUrl = buttonUpOverUrl;
    this.cssOption = cssOption;
    this.cssOptionOver = cssOptionOver;
    this.cssButton = cssButton;
    this.cssButtonOver = cssButtonOver;
    this.validate = validate;
    this.autoValidate = autoValidate;
    this.enabled = enabled;
    this.openOnSuggest = openOnSuggest;
    this.alignContainer = alignContainer;
    this.onClientKeyPress = onClientKeyPress;
    this.onClientOpen = onClientOpen;
    this.onClientClose = onClientClose;
    this.onAjaxError = onAjaxError;
    this.ajaxMethod = ajaxMethod;
    this.onChange = null;

    // encoded option value -> option text, filled in alphabetical order of the texts
    this.o_m = {};
    // alphabetical position -> index of the rendered option
    this.o_K = [];

    this.textbox = document.getElementById(textboxId);
    this.hidden = document.getElementById(hiddenId);
    this.buttonDown = document.getElementById(buttonDownId);
    this.buttonUp = document.getElementById(buttonUpId);
    this.top = document.getElementById("ob_" + id + "TopContainer");
    this.container = document.getElementById("ob_" + id + "Container");
    this.isOpen = false;
    this.ajaxRequests = 0;
}

// Gives back the original value of an option value that the server encoded (see Option.EncodeOptionValue).
oboutCombobox.decodeValue = function (value)
{
    return value.substring(value.indexOf(":") + 1);
};

oboutCombobox.call = function (handler, arg)
{
    if (typeof handler == "function")
    {
        handler(arg);
    }
};

// Starts the combobox once o_m and o_K are filled.
oboutCombobox.prototype.o_i2 = function ()
{
    var self = this;
    this.textbox.value = this.text;
    this.hidden.value = this.value;
    this.o_loadOptions();
    this.selected = {text: this.text, value: this.value};
    if (!this.enabled)
    {
        return;
    }

    this.o_hover(this.buttonDown, this.buttonDownOverUrl);
    this.o_hover(this.buttonUp, this.buttonUpOverUrl);
    this.buttonDown.onclick = function () { self.open(); };
    this.buttonUp.onclick = function () { self.close(); };
    document.addEventListener("click", function (e)
    {
        if (self.isOpen && !self.top.contains(e.target))
        {
            self.close();
        }
    });

    this.textbox.addEventListener("keydown", function (e)
    {
        if (e.key == "Enter" || e.key == "Tab")
        {
            if (e.key == "Enter")
            {
                e.preventDefault();
            }
            self.o_validate();
            self.close();
        }
    });
    this.textbox.addEventListener("keyup", function (e) { oboutCombobox.call(self.onClientKeyPress, e); });
    this.textbox.addEventListener("input", function (e)
    {
        var deleting = (e.inputType || "").indexOf("delete") == 0;
        if (self.ajaxMethod != "")
        {
            self.o_ajax(deleting);
        }
        else
        {
            self.o_type(deleting);
        }
    });
    this.textbox.addEventListener("blur", function () { self.o_validate(); });

    if (this.expanded)
    {
        this.open();
    }
};

// Pairs o_m with o_K into the list of options in alphabetical order, and binds their cells.
// The encoded values never look like array indexes, so o_m lists its keys in the order they were set.
oboutCombobox.prototype.o_loadOptions = function ()
{
    var i = 0;
    this.options = [];
    for (var key in this.o_m)
    {
        var option = {value: key, text: this.o_m[key], cell: document.getElementById("ob_" + this.id + "Option" + this.o_K[i])};
        this.options.push(option);
        i++;
        if (this.enabled && option.cell)
        {
            this.o_bindOption(option);
        }
    }
    this.highlighted = null;
};

oboutCombobox.prototype.o_bindOption = function (option)
{
    var self = this, cell = option.cell;
    cell.onmouseover = function () { self.o_highlight(option); };
    cell.onmouseout = function () { self.o_highlight(null); };
    // keeps the focus in the textbox, so that leaving it does not validate before the pick
    cell.onmousedown = function (e) { e.preventDefault(); };
    cell.onclick = function () { self.pick(option); };
};

oboutCombobox.prototype.o_hover = function (button, overUrl)
{
    var self = this, src = button.src;
    button.onmouseover = function () { button.src = overUrl; button.className = self.cssButtonOver; };
    button.onmouseout = function () { button.src = src; button.className = self.cssButton; };
};

oboutCombobox.prototype.o_highlight = function (option)
{
    if (this.highlighted && this.highlighted.cell)
    {
        this.highlighted.cell.className = this.cssOption;
    }
    this.highlighted = option;
    if (option && option.cell)
    {
        option.cell.className = this.cssOptionOver;
    }
};

oboutCombobox.prototype.open = function ()
{
    if (this.isOpen || !this.enabled)
    {
        return;
    }
    this.isOpen = true;
    var c = this.container;
    c.style.display = "block";
    var r = this.top.getBoundingClientRect(), left = r.left, top = r.bottom, parent = c.offsetParent;
    if (this.alignContainer == "right")
    {
        left = r.right - c.offsetWidth;
    }
    if (parent && parent != document.body)
    {
        var p = parent.getBoundingClientRect();
        left -= p.left + parent.clientLeft - parent.scrollLeft;
        top -= p.top + parent.clientTop - parent.scrollTop;
    }
    else
    {
        left += window.pageXOffset;
        top += window.pageYOffset;
    }
    c.style.left = left + "px";
    c.style.top = top + "px";
    this.buttonDown.style.display = "none";
    this.buttonUp.style.display = "";
    oboutCombobox.call(this.onClientOpen, this);
};

oboutCombobox.prototype.close = function ()
{
    if (!this.isOpen)
    {
        return;
    }
    this.isOpen = false;
    this.container.style.display = "none";
    this.buttonUp.style.display = "none";
    this.buttonDown.style.display = "";
    oboutCombobox.call(this.onClientClose, this);
};

// Makes text and value the combobox's choice, and tells onChange when they changed.
oboutCombobox.prototype.o_choose = function (text, value)
{
    this.textbox.value = text;
    this.hidden.value = value;
    if (text != this.selected.text || value != this.selected.value)
    {
        this.selected = {text: text, value: value};
        oboutCombobox.call(this.onChange, this);
    }
};

oboutCombobox.prototype.pick = function (option)
{
    this.o_choose(option.text, oboutCombobox.decodeValue(option.value));
    if (this.autoCloseEnable)
    {
        this.close();
    }
};

// The textbox's text chooses the option with that text, ignoring case; another text goes back
// to the last choice when the combobox validates, else it stays with an empty value.
oboutCombobox.prototype.o_validate = function ()
{
    var text = this.textbox.value;
    for (var i = 0; i < this.options.length; i++)
    {
        if (this.options[i].text.toLowerCase() == text.toLowerCase())
        {
            this.o_choose(this.options[i].text, oboutCombobox.decodeValue(this.options[i].value));
            return;
        }
    }
    if (this.validate)
    {
        this.o_choose(this.selected.text, this.selected.value);
    }
    else
    {
        this.o_choose(text, "");
    }
};

// Suggests the first option in alphabetical order whose text starts with what was typed,
// and completes the textbox to its text unless the user is deleting.
oboutCombobox.prototype.o_type = function (deleting)
{
    var typed = this.textbox.value, suggestion = null;
    for (var i = 0; i < this.options.length && typed != ""; i++)
    {
        if (this.options[i].text.toLowerCase().indexOf(typed.toLowerCase()) == 0)
        {
            suggestion = this.options[i];
            break;
        }
    }
    this.o_highlight(suggestion);
    if (this.openOnSuggest)
    {
        this.open();
    }
    if (suggestion && !deleting)
    {
        this.textbox.value = suggestion.text;
        this.textbox.setSelectionRange(typed.length, this.textbox.value.length);
    }
    if (this.autoValidate && !deleting)
    {
        this.o_validate();
    }
};

// Asks the page's AjaxMethod for the options of the typed text, and puts them in place of the others.
oboutCombobox.prototype.o_ajax = function (deleting)
{
    var self = this, request = new XMLHttpRequest(), number = ++this.ajaxRequests;
    request.open("POST", window.location.href, true);
    request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    request.onload = function ()
    {
        if (number != self.ajaxRequests)
        {
            return;
        }
        if (request.status != 200)
        {
            var message = request.statusText;
            try { message = JSON.parse(request.responseText); } catch (e) { }
            oboutCombobox.call(self.onAjaxError, message);
            return;
        }
        self.o_renderOptions(JSON.parse(request.responseText));
        self.open();
        self.o_type(deleting);
    };
    request.send("ob_AjaxMethod=" + encodeURIComponent(this.ajaxMethod) +
                 "&ob_AjaxText=" + encodeURIComponent(this.textbox.value));
};

// Renders [value, text] pairs as the server renders its options, in columns, and fills o_m and o_K anew.
oboutCombobox.prototype.o_renderOptions = function (pairs)
{
    var html = "", used = {}, sorted = [], rows = 0, col = 0;
    var escape = function (s) { return s.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;"); };
    for (var i = 0; i < pairs.length; i++)
    {
        if (rows == 0)
        {
            rows = Math.ceil((pairs.length - i) / (this.cols - col++));
            html += (i > 0 ? "</tbody></table></td>" : "") + "<td valign=\"top\"><table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tbody>";
        }
        rows--;
        html += "<tr><td width=\"100%\"><table width=\"100%\" class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\"><tr title=\"\">" +
                "<td colspan=\"2\" class=\"" + this.cssOption + "\" id=\"ob_" + this.id + "Option" + i + "\">" +
                (pairs[i][1] != "" ? escape(pairs[i][1]) : "&#160;") + "</td></tr></table></td></tr>";
        used[pairs[i][0]] = (used[pairs[i][0]] || 0) + 1;
        sorted.push({value: used[pairs[i][0]] + ":" + pairs[i][0], text: pairs[i][1], index: i});
    }
    this.container.innerHTML = "<table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr>" +
                               html + (html != "" ? "</tbody></table></td>" : "") + "</tr></table>";
    sorted.sort(function (a, b) { return a.text.localeCompare(b.text); });
    this.o_m = {};
    this.o_K = [];
    for (i = 0; i < sorted.length; i++)
    {
        this.o_m[sorted[i].value] = sorted[i].text;
        this.o_K[i] = sorted[i].index;
    }
    this.o_loadOptions();
};

// Tells the ASP.NET AJAX script loader that this script has loaded, when a partial postback brought it.
if (typeof(Sys) != "undefined" && Sys.Application && Sys.Application.notifyScriptLoaded)
{
    Sys.Application.notifyScriptLoaded();
}
