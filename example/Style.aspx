<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<html>
<head runat="server"><title>FolderStyle</title></head>
<body>
<form runat="server">
    <p>Stylesheet and arrow images from the site's style folder:</p>
    <dt:Combobox ID="Styled" runat="server" FolderStyle="~/style">
        <Options>
            <dt:Option Value="1" Text="One" />
            <dt:Option Value="2" Text="Two" />
        </Options>
    </dt:Combobox>
</form>
</body>
</html>
