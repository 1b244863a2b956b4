<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Fruits.AddOption("apple", "Apple", "images/apple.gif", "A red fruit");
            Fruits.AddOption("pear", "Pear", null);
        }
    }

    void Colors_Change(object sender, EventArgs e)
    {
        Changed.Text = "Changed to " + Colors.Text + " (" + Colors.Value + "), index " + Colors.SelectedIndex;
    }
</script>
<html>
<head runat="server"><title>Combobox</title></head>
<body>
<form runat="server">
    <dt:Combobox ID="Colors" runat="server" Width="200" OnChange="Colors_Change">
        <Options>
            <dt:Option Value="r" Text="Red" Icon="images/red.gif" Tooltip="The colour of fire" />
            <dt:Option Value="g" Text="Green" />
            <dt:Option Value="b" Text="Blue" />
        </Options>
        <CustomOptions>
            <dt:Custom><b>More colours</b> on request</dt:Custom>
        </CustomOptions>
    </dt:Combobox>
    <dt:Combobox ID="Fruits" runat="server" />
    <asp:Label ID="Changed" runat="server" />
    <input type="submit" value="Send" />
</form>
</body>
</html>
