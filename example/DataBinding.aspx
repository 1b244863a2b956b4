<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.Combobox" Assembly="DrameTec.Combobox" %>
<script runat="server">
    public class City
    {
        public string value { get; set; }
        public string text { get; set; }
    }

    void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            return;
        }
        DataTable countries = new DataTable();
        countries.Columns.Add("code");
        countries.Columns.Add("name");
        countries.Columns.Add("flag");
        countries.Columns.Add("capital");
        countries.Rows.Add("fr", "France", "images/red.gif", "Paris");
        countries.Rows.Add("it", "Italy", "", "Rome");
        countries.Rows.Add("es", "Spain", "images/red.gif?title=\"es\"", "Madrid");

        FromTable.DataSource = countries;
        FromTable.DataBind();

        FromReader.DataSource = countries.CreateDataReader();
        FromReader.DataBind();

        Hashtable sizes = new Hashtable();
        sizes["s"] = "Small";
        FromHashtable.DataSource = sizes;
        FromHashtable.DataBind();

        FromArrayList.DataSource = new ArrayList { "North", "South" };
        FromArrayList.DataBind();

        FromStrings.DataSource = new List<string> { "Up", "Down" };
        FromStrings.DataBind();

        FromObjects.DataSource = new List<City> { new City { value = "osl", text = "Oslo" }, new City { value = "rig", text = "Riga" } };
        FromObjects.DataBind();
    }
</script>
<html>
<head runat="server"><title>Data binding</title></head>
<body>
<form runat="server">
    <p>A DataTable:</p>
    <dt:Combobox ID="FromTable" runat="server" DataField_Value="code" DataField_Text="name" DataField_Icon="flag" DataField_Tooltip="capital">
        <CustomOptions>
            <dt:Custom>More countries soon</dt:Custom>
        </CustomOptions>
    </dt:Combobox>
    <p>An IDataReader:</p>
    <dt:Combobox ID="FromReader" runat="server" DataField_Value="code" DataField_Text="name" />
    <p>A Hashtable:</p>
    <dt:Combobox ID="FromHashtable" runat="server" />
    <p>An ArrayList:</p>
    <dt:Combobox ID="FromArrayList" runat="server" />
    <p>A list of strings:</p>
    <dt:Combobox ID="FromStrings" runat="server" />
    <p>A list of objects:</p>
    <dt:Combobox ID="FromObjects" runat="server" />
</form>
</body>
</html>
