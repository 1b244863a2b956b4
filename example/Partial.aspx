<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<script runat="server">
    void Show_Click(object sender, EventArgs e)
    {
        InPanel.Visible = true;
    }
</script>
<html>
<head runat="server"><title>UpdatePanel</title></head>
<body>
<form runat="server">
    <asp:ScriptManager runat="server" />
    <asp:UpdatePanel ID="Panel" runat="server">
        <ContentTemplate>
            <asp:Button ID="Show" runat="server" Text="Show the combobox" OnClick="Show_Click" />
            <dt:Combobox ID="InPanel" runat="server" Visible="false">
                <Options>
                    <dt:Option Value="1" Text="Loaded" />
                    <dt:Option Value="2" Text="Partially" />
                </Options>
            </dt:Combobox>
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
