<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<html>
<head runat="server"><title>Columns, sorting and SelectedIndex</title></head>
<body>
<form runat="server">
    <p>Two columns, sorted ascending:</p>
    <dt:Combobox ID="Planets" runat="server" Cols="2" Sort="Asc" InnerWidth="260">
        <Options>
            <dt:Option Value="3" Text="Earth" />
            <dt:Option Value="1" Text="Mercury" />
            <dt:Option Value="4" Text="Mars" />
            <dt:Option Value="2" Text="Venus" />
            <dt:Option Value="5" Text="Jupiter" />
        </Options>
    </dt:Combobox>
    <p>Sorted descending, with the second option selected:</p>
    <dt:Combobox ID="Seasons" runat="server" Sort="Desc" SelectedIndex="1">
        <Options>
            <dt:Option Value="sp" Text="Spring" />
            <dt:Option Value="su" Text="Summer" />
            <dt:Option Value="au" Text="Autumn" />
            <dt:Option Value="wi" Text="Winter" />
        </Options>
    </dt:Combobox>
</form>
</body>
</html>
