<%@ Page Language="C#" Inherits="DrameTec.oboutAJAXPage" %>
<%@ Import Namespace="System.Collections.Specialized" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<script runat="server">
    public IDictionary Cities(string text)
    {
        OrderedDictionary cities = new OrderedDictionary();
        foreach (string city in new string[] { "Madrid", "Berlin", "Milan", "Bern", "Munich" })
        {
            if (city.StartsWith(text, StringComparison.OrdinalIgnoreCase))
            {
                cities.Add(city.Substring(0, 3).ToLower(), city);
            }
        }
        return cities;
    }

    public IDictionary Broken(string text)
    {
        throw new InvalidOperationException("No cities for " + text);
    }

    void Cities_Change(object sender, EventArgs e)
    {
        Changed.Text = "Posted " + CityBox.Text + " (" + CityBox.Value + ")";
    }
</script>
<html>
<head runat="server"><title>AjaxMethod</title></head>
<body>
<script type="text/javascript">
    function failed(message) { document.getElementById("error").innerHTML = message; }
</script>
<form runat="server">
    <p>Options loaded as you type:</p>
    <dt:Combobox ID="CityBox" runat="server" AjaxMethod="Cities" OnChange="Cities_Change" />
    <p>A method that fails:</p>
    <dt:Combobox ID="BrokenBox" runat="server" AjaxMethod="Broken" OnAjaxError="failed" />
    <p id="error"></p>
    <p><asp:Label ID="Changed" runat="server" EnableViewState="false" /></p>
    <input type="submit" value="Send" />
</form>
</body>
</html>
