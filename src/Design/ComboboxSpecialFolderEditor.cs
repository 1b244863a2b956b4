using System;
using System.ComponentModel;
using System.Web.UI.Design;

namespace DrameTec.Combobox.Design
{
    /// <summary>
    /// The Visual Studio editor of FolderStyle: the author picks style.css in the folder that holds
    /// the stylesheet and the arrow images, and FolderStyle gets that folder.
    /// </summary>
    public class ComboboxSpecialFolderEditor : UrlEditor
    {
        protected override string Caption
        {
            get { return "Select style.css in the Combobox style folder"; }
        }

        protected override string Filter
        {
            get { return "Combobox style (style.css)|style.css"; }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string url = base.EditValue(context, provider, value) as string;
            if (url == null || url.LastIndexOf('/') < 0)
            {
                return value;
            }
            return url.Substring(0, url.LastIndexOf('/'));
        }
    }
}
