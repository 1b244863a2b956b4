<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<html>
<head runat="server"><title>Client settings</title></head>
<body>
<script type="text/javascript">
    function log(text) { document.getElementById("log").innerHTML += text + ";"; }
    function opened() { log("open"); }
    function closed() { log("close"); }
    function pressed() { log("key"); }
</script>
<form runat="server">
    <p>Client events, logged below:</p>
    <dt:Combobox ID="Colors" runat="server" OnClientChange="log('change')" OnClientOpen="opened"
                 OnClientClose="closed" OnClientKeyPress="pressed">
        <Options>
            <dt:Option Value="r" Text="Red" />
            <dt:Option Value="g" Text="Green" />
            <dt:Option Value="b" Text="Blue" />
            <dt:Option Value="k" Text="Black" />
        </Options>
    </dt:Combobox>
    <p id="log"></p>
    <p>Expanded, aligned right:</p>
    <dt:Combobox ID="Wide" runat="server" Expanded="true" AlignContainer="right" InnerWidth="300">
        <Options>
            <dt:Option Value="1" Text="A wide list of options" />
        </Options>
    </dt:Combobox>
    <p style="margin-top: 40px">Read only; disabled:</p>
    <dt:Combobox ID="Fixed" runat="server" ReadOnly="true">
        <Options>
            <dt:Option Value="y" Text="Yes" />
            <dt:Option Value="n" Text="No" />
        </Options>
    </dt:Combobox>
    <dt:Combobox ID="Off" runat="server" Enabled="false">
        <Options>
            <dt:Option Value="y" Text="Yes" />
        </Options>
    </dt:Combobox>
    <p>Textbox mode opening on suggestions; without Validate; with AutoValidate:</p>
    <dt:Combobox ID="Typed" runat="server" Mode="Textbox" OpenOnSuggest="true">
        <Options>
            <dt:Option Value="ams" Text="Amsterdam" />
            <dt:Option Value="ath" Text="Athens" />
        </Options>
    </dt:Combobox>
    <dt:Combobox ID="Free" runat="server" Validate="false">
        <Options>
            <dt:Option Value="ams" Text="Amsterdam" />
        </Options>
    </dt:Combobox>
    <dt:Combobox ID="Checked" runat="server" AutoValidate="true">
        <Options>
            <dt:Option Value="ams" Text="Amsterdam" />
        </Options>
    </dt:Combobox>
    <p>Numeric and shared values:</p>
    <dt:Combobox ID="Numbers" runat="server">
        <Options>
            <dt:Option Value="10" Text="Apple" />
            <dt:Option Value="2" Text="Banana" />
            <dt:Option Value="1" Text="Cherry" />
            <dt:Option Value="2" Text="Damson" />
        </Options>
    </dt:Combobox>
</form>
</body>
</html>
