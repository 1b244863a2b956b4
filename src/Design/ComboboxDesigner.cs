using System;
using System.Web.UI.Design.WebControls;

namespace DrameTec.Combobox.Design
{
    /// <summary>
    /// The Visual Studio designer of the Combobox: a data-bound control designer, which binds the control
    /// to design-time data. Its host, the Visual Studio designer, is not part of this project.
    /// </summary>
    public class ComboboxDesigner : DataBoundControlDesigner
    {
    }
}
