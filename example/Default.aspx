<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Fruits.AddOption("apple", "Apple", "images/red.gif", "A crisp fruit");
            Fruits.AddOption("pear", "Pear", null);
            Fruits.AddOption("lime", "Lime", "images/green.gif", "A sour fruit");
            Fruits.AddCustomOption(new Literal { Text = "<i>Picked today</i>" });
        }
    }

    void Combobox_Change(object sender, EventArgs e)
    {
        DrameTec.Combobox.Combobox combobox = (DrameTec.Combobox.Combobox)sender;
        Changed.Text = combobox.ID + " changed to " + combobox.Text + " (" + combobox.Value + "), index " + combobox.SelectedIndex;
    }
</script>
<html>
<head runat="server"><title>Combobox</title></head>
<body>
<form runat="server">
    <p>Options in markup, with a custom option:</p>
    <dt:Combobox ID="Colors" runat="server" OnChange="Combobox_Change">
        <Options>
            <dt:Option Value="r" Text="Red" Icon="images/red.gif" Tooltip="The colour of fire" />
            <dt:Option Value="g" Text="Green" Icon="images/green.gif" Tooltip="The colour of grass" />
            <dt:Option Value="b" Text="Blue" />
        </Options>
        <CustomOptions>
            <dt:Custom><b>More colours</b> on request</dt:Custom>
        </CustomOptions>
    </dt:Combobox>
    <p>Options added from code, posting back on each change:</p>
    <dt:Combobox ID="Fruits" runat="server" AutoPostbackEnable="true" OnChange="Combobox_Change" />
    <p><asp:Label ID="Changed" runat="server" EnableViewState="false" /></p>
    <input type="submit" value="Send" />
</form>
<p><a href="Layout.aspx">Columns, sorting and SelectedIndex</a> | <a href="DataBinding.aspx">Data binding</a> |
   <a href="Style.aspx">FolderStyle</a> | <a href="Partial.aspx">UpdatePanel</a> | <a href="NoForm.aspx">Outside a form</a> |
   <a href="Client.aspx">Client settings</a> | <a href="Ajax.aspx">AjaxMethod</a></p>
</body>
</html>
