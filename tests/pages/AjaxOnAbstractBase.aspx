<%@ Page Language="C#" Inherits="AbstractAjaxPage" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<html>
<body>
<form runat="server">
    <dt:Combobox ID="Cities" runat="server" AjaxMethod="Cities" />
</form>
</body>
</html>
