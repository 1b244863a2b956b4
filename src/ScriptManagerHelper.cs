/*
 * Picks, on each call, between the page's ScriptManager and Page.ClientScript to register a
 * control's scripts. Each registration is keyed by the control's runtime type plus the given key.
 * The two Is...Registered checks read only Page.ClientScript, whichever path registered the
 * script.
 */
using System;
using System.Web.UI;

namespace DrameTec.Combobox
{
    /// <summary>
    /// Registers the scripts of a control through the page's ScriptManager when the page has one,
    /// so that a control inside an UpdatePanel gets them on a partial postback, else through Page.ClientScript.
    /// </summary>
    public class ScriptManagerHelper
    {
        private Control control;

        public ScriptManagerHelper(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// Needs control.Page to be set, so the helper works only once the control sits on a page;
        /// it is checked on every call rather than cached.
        /// </summary>
        private bool HasScriptManager
        {
            get { return ScriptManager.GetCurrent(control.Page) != null; }
        }

        public bool IsClientScriptIncludeRegistered(string key)
        {
            // Because keys are scoped by control.GetType(), two controls of the same type share a
            // key, and a second registration under the same type and key adds nothing.
            return control.Page.ClientScript.IsClientScriptIncludeRegistered(control.GetType(), key);
        }

        public bool IsClientScriptBlockRegistered(string key)
        {
            return control.Page.ClientScript.IsClientScriptBlockRegistered(control.GetType(), key);
        }

        public void RegisterClientScriptInclude(string key, string url)
        {
            if (HasScriptManager)
            {
                ScriptManager.RegisterClientScriptInclude(control, control.GetType(), key, url);
            }
            else
            {
                control.Page.ClientScript.RegisterClientScriptInclude(control.GetType(), key, url);
            }
        }

        public void RegisterClientScriptBlock(string key, string script, bool addScriptTags)
        {
            if (HasScriptManager)
            {
                ScriptManager.RegisterClientScriptBlock(control, control.GetType(), key, script, addScriptTags);
            }
            else
            {
                control.Page.ClientScript.RegisterClientScriptBlock(control.GetType(), key, script, addScriptTags);
            }
        }

        public void RegisterStartupScript(string key, string script, bool addScriptTags)
        {
            if (HasScriptManager)
            {
                ScriptManager.RegisterStartupScript(control, control.GetType(), key, script, addScriptTags);
            }
            else
            {
                control.Page.ClientScript.RegisterStartupScript(control.GetType(), key, script, addScriptTags);
            }
        }
    }
}
