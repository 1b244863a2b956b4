<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<html>
<head runat="server"><title>Outside a form</title></head>
<body>
    <p>A combobox outside a server form:</p>
    <dt:Combobox ID="Outside" runat="server">
        <Options>
            <dt:Option Value="in" Text="Inside" />
            <dt:Option Value="out" Text="Outside" />
        </Options>
    </dt:Combobox>
</body>
</html>
