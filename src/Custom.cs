using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DrameTec.Combobox
{
    /// <summary>
    /// A custom option of the combobox: any HTML, declared in markup inside CustomOptions or handed to AddCustomOption.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class Custom : Control
    {
        /// <summary>
        /// Sets the HTML of the custom option.
        /// </summary>
        public Literal InnerHtml
        {
            set
            {
                Controls.Clear();
                Controls.Add(value);
            }
        }

        /// <summary>
        /// Gets the HTML of the custom option.
        /// </summary>
        public string Html
        {
            get
            {
                StringWriter writer = new StringWriter();
                RenderControl(new HtmlTextWriter(writer));
                return writer.ToString();
            }
        }
    }
}
