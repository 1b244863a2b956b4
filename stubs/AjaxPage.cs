// Stand-in for the AJAX page class of another product of the control's maker, which can't be had here.
// Combobox.AjaxMethod works only on a page that derives from it (CheckAjaxPageInheritance compares its full name).
// It answers the client script's request for the options of the typed text by calling the page's public method
// that the request names; it is built into a DLL of its own for the example site, never into the control's.
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;

namespace DrameTec
{
    public class oboutAJAXPage : System.Web.UI.Page
    {
        public override void ProcessRequest(HttpContext context)
        {
            string method = context.Request.Form["ob_AjaxMethod"];
            if (method == null)
            {
                base.ProcessRequest(context);
                return;
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            context.Response.ContentType = "application/json";
            try
            {
                MethodInfo info = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (info == null)
                {
                    throw new MissingMethodException(GetType().FullName, method);
                }
                IDictionary options = (IDictionary)info.Invoke(this, new object[] { context.Request.Form["ob_AjaxText"] });
                // value and text pairs keep the order in which the method gave the options
                ArrayList pairs = new ArrayList();
                foreach (DictionaryEntry option in options)
                {
                    pairs.Add(new object[] { option.Key, option.Value });
                }
                context.Response.Write(serializer.Serialize(pairs));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(serializer.Serialize((ex.InnerException ?? ex).Message));
            }
        }
    }
}
