using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.Data;
using System.Xml;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace DrameTec.Combobox
{
	[ToolboxData("<{0}:Combobox runat=server></{0}:Combobox>"),
    ParseChildren(true),
    PersistChildren(false),
    ValidationProperty("Text"),
    Designer(typeof(DrameTec.Combobox.Design.ComboboxDesigner),
        typeof(System.ComponentModel.Design.IDesigner))]
	public class Combobox : DataBoundControl, INamingContainer, IPostBackDataHandler, IPostBackEventHandler
    {
        /// <summary>
        /// This variable is used to store the DLL version.
        /// </summary>
		private string sDLLVersion = "2.0.1";

        /// <summary>
        /// This variable is used to store the options indexes.
        /// </summary>
		private Hashtable arrOptionIndexes = new Hashtable();

        /// <summary>
        /// Event will be raised when the value of the combobox is changed.
        /// </summary>
		public event EventHandler Change;

        /// <summary>
		/// Raise the Change event.
        /// </summary>
        /// <param name="e">EventArgs object containing event data.</param>
		protected virtual void OnChange(EventArgs e)
        {
            if (Change != null)
            {
                Change(this, e);
            }
        }

        //Name of the CSS file used on the server-side.

        /// <summary>
        /// Represents the path to CSS file.
        /// </summary>
        private string CSSPath = "";

        //folders and urls

		public TextBox oTextBox;
		/// <summary>
		/// These URLs are set by GetImagesUrl before rendering. Render uses the plain arrow images
		/// and the client script gets the mouseover images.
		/// </summary>
		private string ImagesURL_ArrowButtonDown, ImagesURL_ArrowButtonUp, ImagesURL_ArrowButtonDownOver, ImagesURL_ArrowButtonUpOver;

		private bool _isDesignTimeRender = false;
		private bool _isDesignTimeRenderChecked = false;

        private ComboboxItems _items = null;
        private ComboboxCustomItems _customItems = null;

        [Category("Behavior"), Description("Combobox Option collection."),
        PersistenceMode(PersistenceMode.InnerProperty),
        NotifyParentProperty(true)]
        /// <summary>
        /// Gets the ComboboxItems representing the combobox options.
        /// </summary>
        public ComboboxItems Options
        {
            get
            {
                if (_items == null)
                {
                    _items = new ComboboxItems();
                }
                return _items;
            }
        }

        [Category("Behavior"), Description("Combobox Custom Option collection."),
        PersistenceMode(PersistenceMode.InnerProperty),
        NotifyParentProperty(true)]
        /// <summary>
        /// Gets the ComboboxCustomItems representing the combobox custom options.
        /// </summary>
        public ComboboxCustomItems CustomOptions
        {
            get
            {
                if (_customItems == null)
                {
                    _customItems = new ComboboxCustomItems();
                }
                return _customItems;
            }
        }
        
        [Description("Width of the combobox."),DefaultValue(180),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Sets or gets the width of the Combobox control.
        /// 
        /// The default value is 180.			
        /// </summary>
        public int Width
        {
            get
            {
                Object o = ViewState["Width"];
                if (o != null)
                {
                    return (int)o;
                }

                return 180;
            }
            set
            {
                ViewState["Width"] = value;
            }
        }

        [Description("Width of the hidden combobox container."),DefaultValue("Width"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Sets or gets the width of the hidden combobox container.
        /// 
        /// The default value is the width of the Combobox.			
        /// </summary>
        public int InnerWidth
        {
            get
            {
                Object o = ViewState["InnerWidth"];
                if (o != null)
                {
                    return (int)o;
                }

                // When no InnerWidth is set, Width is returned without being stored, so InnerWidth
                // follows later changes to Width.
                return this.Width;
            }
            set
            {
                ViewState["InnerWidth"] = value;
            }
        }

        [Category("Combobox settings"),Description("Height of the combobox."),DefaultValue(0),
        Bindable(true)]
        /// <summary>
        /// Sets or gets the height of the Combobox control.
        /// </summary>
        public int Height
        {
            get
            {
                Object o = ViewState["Height"];
                if (o != null)
                {
                    return (int)o;
                }

                return 0;
            }
            set
            {
                ViewState["Height"] = value;
            }
        }

        [Description("If true, the Combobox will be automatically expanded."),DefaultValue("false"),
        Category("Combobox features"),Bindable(true)]
        /// <summary>
        /// If true, the Combobox will be automatically expanded.
        /// 
        /// The default value is "false".
        /// </summary>
        public bool Expanded
        {
            get
            {
                Object o = ViewState["Expanded"];
                if (o == null)
                {
                    return false;
                }

                return (bool)o;
            }
            set
            {
                ViewState["Expanded"] = value;
            }
        }

        [Description("Text to be displayed in the combobox."),DefaultValue(""),
        Category("Combobox features"),Bindable(true)]
        /// <summary>
        /// Gets or sets the text of the combobox.
        /// </summary>
        public string Text
        {
            get
            {
                Object o = ViewState["Text"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["Text"] = value;
            }
        }

        [Description("Value stored in the combobox."),DefaultValue(""),
        Category("Combobox features"),Bindable(true)]
        /// <summary>
        /// Gets or sets the value of the combobox.
        /// </summary>
        public string Value
        {
            get
            {
                Object o = ViewState["Value"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["Value"] = value;
            }
        }

        [Description("The selected index of the combobox."),DefaultValue("-1"),
        Category("Combobox features"),Bindable(true)]
        /// <summary>
        /// Gets or sets the selected index of the combobox.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                Object o = ViewState["SelectedIndex"];
                if (o == null)
                {
                    return -1;
                }

                return (int)o;
            }
            set
            {
                ViewState["SelectedIndex"] = value;
            }
        }

		[Obsolete("This property is obsolete. The JavaScript code is embedded into the aseembly, no external files are required.", false),
		Description("Path to Combobox javascript file."),DefaultValue("~/combobox/comboboxscript"),
		Category("Combobox settings"),Bindable(true), Browsable(false)]
        /// <summary>
		/// Gets or sets the path to the Combobox JavaScript file
        /// </summary>
		public string FolderScript
        {
            get
            {
				string s = (string)ViewState["FolderScript"];
				if (s == null)
				{
					// The first read stores the default value, which also persists it in
					// ViewState.
					ViewState["FolderScript"] = "~/combobox/comboboxscript";
					return "~/combobox/comboboxscript";
				}
				else
				{
					return s;
				}
            }
            set
            {
				ViewState["FolderScript"] = value;
            }
        }

        [Description("Path to folder with combobox style."),DefaultValue(""),
        Category("Combobox appearance"),Bindable(true),
        Editor(typeof(DrameTec.Combobox.Design.ComboboxSpecialFolderEditor),typeof(UITypeEditor))]
        /// <summary>
        /// Gets or sets the path to the folder containing the CSS stylesheet for appearance resources.
        /// </summary>
        public string FolderStyle
        {
            get
            {
                string s = (string)ViewState["FolderStyle"];
                if (s == null)
                {
                    return "";
                }

                return s;
            }
            set
            {
                ViewState["FolderStyle"] = value;
            }
        }

        [Description("Enable the autoclosing of the combobox."),DefaultValue(true),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// If true, the Combobox will be automatically closed when an option is selected.
        /// 
        /// The default value is true.
        /// </summary>
        public bool AutoCloseEnable
        {
            get
            {
                Object o = ViewState["AutoCloseEnable"];
                if (o == null)
                {
                    return true;
                }

                return (bool)o;
            }
            set
            {
                ViewState["AutoCloseEnable"] = value;
            }
        }

        [Description("If true, the Combobox will automatically postback when the Text/Value is changed."),
        DefaultValue(false),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// If true, the Combobox will automatically postback when the Text/Value is changed.
        /// 
        /// The default value is false.		
        /// </summary>
        public bool AutoPostbackEnable
        {
            get
            {
                Object o = ViewState["AutoPostbackEnable"];
                if (o == null)
                {
					return false;
                }

                return (bool)o;
            }
            set
            {
                ViewState["AutoPostbackEnable"] = value;
            }
        }

        [Description("If true, the text from the textbox will be readonly."),DefaultValue(false),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// If true, the text from the textbox will be readonly.
        /// 
        /// The default value is false.		
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                Object o = ViewState["ReadOnly"];
                if (o == null)
                {
                    return false;
                }

                return (bool)o;
            }
            set
            {
                ViewState["ReadOnly"] = value;
            }
        }

        [Description("The number of columns in the combobox"),DefaultValue(1),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Sets or gets the number of columns in the combobox.
        /// 
        /// The default value is 1.			
        /// </summary>
        public int Cols
        {
            get
            {
                Object o = ViewState["Cols"];
                if (o != null)
                {
                    return (int)o;
                }

                return 1;
            }
            set
            {
				// Zero or negative values are stored as 1. For example, -2 is stored as 1, which
				// keeps the first column calculation in Render from dividing by zero.
				if (value <= 0)
				{
					value = 1;
				}

                ViewState["Cols"] = value;
            }
        }

        [Description("Allow/restrict users to type something that is not in the options list"),DefaultValue(true),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating wheter users can or can't type something that is not in the options list.
        /// </summary>
        public bool Validate
        {
            get
            {
                Object o = ViewState["Validate"];
                if (o != null)
                {
                    return (bool)o;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                ViewState["Validate"] = value;
            }
        }

        [Description("Validate the value/text inside the Combobox without pressing Enter or Tab"),
        DefaultValue(false),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating if the text/value of the combobox should be validated as the user is typing.
        /// </summary>
        public bool AutoValidate
        {
            get
            {
                Object o = ViewState["AutoValidate"];
                if (o != null)
                {
                    return (bool)o;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                ViewState["AutoValidate"] = value;
            }
        }
        
        [Description("Used to align the container to the right or to the left of the TopContainer"),
        DefaultValue(""),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating how the dropdown of the combobox aligns to the combobox itself.
        /// </summary>
        public string AlignContainer
        {
            get
            {
                Object o = ViewState["AlignContainer"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["AlignContainer"] = value;
            }
        }

        [Description("Set the Tab index for the combobox"),DefaultValue("0"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Sets or gets the tab index of the Combobox control.
        /// 
        /// The default value 0.			
        /// </summary>
        public int TabIndex
        {
            get
            {
                Object o = ViewState["TabIndex"];
                if (o != null)
                {
                    return (int)o;
                }

                return 0;
            }
            set
            {
                ViewState["TabIndex"] = value;
            }
        }

        [Description("If true, the combobox keeps its state"),DefaultValue(true),
		Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating weter ViewState is enabled.
        /// </summary>
		public override bool EnableViewState
		{
			get
			{
                Object o = ViewState["EnableViewState"];
                if (o == null)
                {
                    return true;
                }

                return (bool)o;
			}
			set
			{
				ViewState["EnableViewState"] = value;
			}
		}

        [Description("The mode in which the Combobox will work"),DefaultValue("Combobox"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating the mode in which the combobox will work.
        /// </summary>
        public ComboboxMode Mode
        {
            get
            {
                Object o = ViewState["Mode"];
                if (o == null)
                {
                    return ComboboxMode.Combobox;
                }

                return (ComboboxMode)o;
            }
            set
            {
                ViewState["Mode"] = value;
            }
        }

        [Description("Enable/disable the option for opening the combobox when typing"),DefaultValue("false"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets a value indicating wheter the options are shown inside the dropdown or not when the user is typing.
        /// </summary>
        public bool OpenOnSuggest
        {
            get
            {
                Object o = ViewState["OpenOnSuggest"];
                if (o == null)
                {
                    return false;
                }

                return (bool)o;
            }
            set
            {
                ViewState["OpenOnSuggest"] = value;
            }
        }

        /// <summary>
        /// Client-side function to be executed on Change event.
        /// 
        /// The default value is empty string.
        /// </summary>
        [Description("Client-side function to be executed when the value of the combobox is changed."),
        DefaultValue(""),
        Category("Client-side Events"),Bindable(true)]
        public string OnClientChange
        {
            get
            {
                Object o = ViewState["OnClientChange"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["OnClientChange"] = value;
            }
        }

        /// <summary>
        /// Client-side function to be executed on KeyPress event.
        /// 
        /// The default value is empty string.
        /// </summary>
        [Description("Client-side function to be executed after a key is pressed."),DefaultValue(""),
        Category("Client-side Events"),Bindable(true)]
        public string OnClientKeyPress
        {
            get
            {
                Object o = ViewState["OnClientKeyPress"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["OnClientKeyPress"] = value;
            }
        }

        /// <summary>
        /// Client-side function to be executed when the combobox opens.
        /// 
        /// The default value is empty string.
        /// </summary>
        [Description("Client-side function to be executed when the combobox is opened."),DefaultValue(""),
        Category("Client-side Events"),Bindable(true)]
        public string OnClientOpen
        {
            get
            {
                Object o = ViewState["OnClientOpen"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["OnClientOpen"] = value;
            }
        }

        /// <summary>
        /// Client-side function to be executed when the combobox closes.
        /// 
        /// The default value is empty string.
        /// </summary>
        [Description("Client-side function to be executed when the combobox is closed."),DefaultValue(""),
        Category("Client-side Events"),Bindable(true)]
        public string OnClientClose
        {
            get
            {
                Object o = ViewState["OnClientClose"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["OnClientClose"] = value;
            }
        }

        /// <summary>
        /// Client-side function to be executed when there is an error on calling a server-side function.
        /// 
        /// The default value is empty string.
        /// </summary>
        [Description("Client-side function which is executed when the ajax autosuggest feature raises an error on the server-side."),
        DefaultValue(""),
        Category("Client-side Events"),Bindable(true)]
        public string OnAjaxError
        {
            get
            {
                Object o = ViewState["OnAjaxError"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["OnAjaxError"] = value;
            }
        }

        [Description("Server-side method that will load the options using AJAX."),DefaultValue(""),
        Category("Combobox features"),Bindable(true)]
        /// <summary>
        /// Gets or sets a Ajax-enabled method that returns the list with options for the combobox.
        /// </summary>
        public string AjaxMethod
        {
            get
            {
                Object o = ViewState["AjaxMethod"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["AjaxMethod"] = value;
            }
        }

        [Description("CSS class for the textbox."),DefaultValue("ob_cbTextbox"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the textbox.
        /// 
        /// Default value is "ob_cbTextbox".
        /// </summary>
        public string CSSTextbox
        {
            get
            {
                Object o = ViewState["CSSTextbox"];
                if (o == null)
                {
                    return "ob_cbTextbox";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSTextbox"] = value;
            }
        }

        [Description("CSS class for the combobox container."),DefaultValue("ob_cbContainer"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the container.
        /// 
        /// Default value is "ob_cbContainer".
        /// </summary>
        public string CSSContainer
        {
            get
            {
                Object o = ViewState["CSSContainer"];
                if (o == null)
                {
                    return "ob_cbContainer";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSContainer"] = value;
            }
        }

        [Description("CSS class for the combobox top container."),DefaultValue("ob_cbTopContainer"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the top container.
        /// 
        /// Default value is "ob_cbTopContainer".
        /// </summary>
        public string CSSTopContainer
        {
            get
            {
                Object o = ViewState["CSSTopContainer"];
                if (o == null)
                {
                    return "ob_cbTopContainer";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSTopContainer"] = value;
            }
        }

        [Description("CSS class for the buttons of the combobox."),DefaultValue("ob_cbButton"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the buttons.
        /// 
        /// Default value is "ob_cbButton".
        /// </summary>
        public string CSSButton
        {
            get
            {
                Object o = ViewState["CSSButton"];
                if (o == null)
                {
                    return "ob_cbButton";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSButton"] = value;
            }
        }

        [Description("CSS class for the buttons of the combobox on mouseover."),DefaultValue("ob_cbButtonOver"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the buttons on mouseover.
        /// 
        /// Default value is "ob_cbButtonOver".
        /// </summary>
        public string CSSButtonOver
        {
            get
            {
                Object o = ViewState["CSSButtonOver"];
                if (o == null)
                {
                    return "ob_cbButtonOver";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSButtonOver"] = value;
            }
        }
		
        [Description("CSS class for the combobox options."),DefaultValue("ob_cbOption"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the options.
        /// 
        /// Default value is "ob_cbOption".
        /// </summary>
        public string CSSOption
        {
            get
            {
                Object o = ViewState["CSSOption"];
                if (o == null)
                {
                    return "ob_cbOption";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSOption"] = value;
            }
        }

        [Description("CSS class for the combobox options - onmouseover."),DefaultValue("ob_cbOptionOver"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class of the options on mouseover.
        /// 
        /// Default value is "ob_cbOptionOver".
        /// </summary>
        public string CSSOptionOver
        {
            get
            {
                Object o = ViewState["CSSOptionOver"];
                if (o == null)
                {
                    return "ob_cbOptionOver";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSOptionOver"] = value;
            }
        }

        [Description("CSS class for the icons of the options"),DefaultValue("ob_cbOptionIcon"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the CSS class for the icon of the options.
        /// 
        /// Default value is "ob_cbOptionIcon".
        /// </summary>
        public string CSSOptionIcon
        {
            get
            {
                Object o = this.ViewState["CSSOptionIcon"];
                if (o == null)
                {
                    return "ob_cbOptionIcon";
                }

                return o.ToString();
            }
            set
            {
                ViewState["CSSOptionIcon"] = value;
            }
        }
        
        protected override void CreateChildControls()
        {
            // Each option becomes a child control of the combobox.
            foreach (Option option in Options)
            {
                this.Controls.Add(option);
            }

            base.CreateChildControls();
        }

        [Description("The name of the field from the database that holds the values for the options"),
        DefaultValue("value"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the datafield from the DataSource to be used for the values.
        /// </summary>
        public string DataField_Value
        {
            get
            {
                Object o = this.ViewState["DataField_Value"];
                if (o == null)
                {
                    return "value";
                }

                return o.ToString();
            }
            set
            {
                ViewState["DataField_Value"] = value;
            }
        }

        [Description("The name of the field from the database that holds the texts for the options"),
        DefaultValue("text"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the datafield from the DataSource to be used for the texts.
        /// </summary>
        public string DataField_Text
        {
            get
            {
                Object o = this.ViewState["DataField_Text"];
                if (o == null)
                {
                    return "text";
                }

                return o.ToString();
            }
            set
            {
                ViewState["DataField_Text"] = value;
            }
        }

        [Description("The name of the field from the database that holds the icons for the options"),DefaultValue(""),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the datafield from the DataSource to be used for the icons.
        /// </summary>
        public string DataField_Icon
        {
            get
            {
                Object o = this.ViewState["DataField_Icon"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["DataField_Icon"] = value;
            }
        }

        [Description("The name of the field from the database that holds the tooltips for the options"),
        DefaultValue(""),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the datafield from the DataSource to be used for the tooltips.
        /// </summary>
        public string DataField_Tooltip
        {
            get
            {
                Object o = this.ViewState["DataField_Tooltip"];
                if (o == null)
                {
                    return "";
                }

                return o.ToString();
            }
            set
            {
                ViewState["DataField_Tooltip"] = value;
            }
        }

        internal bool IsDesignTimeRender
        {
            get
            {
                // The result is cached once a check completes. An exception leaves the cache
                // unset, so the check runs again on the next read.
                if (!_isDesignTimeRenderChecked)
                {
                    try 
                    {
                        if (Site != null && Site.DesignMode)
                        {
                            _isDesignTimeRender = true;
                        }
                        else
                        {
                            _isDesignTimeRender = false;
                        }
                        _isDesignTimeRenderChecked = true;
                    }
                    catch (Exception)
                    {
                        _isDesignTimeRender = false;
                    }
                }
                return _isDesignTimeRender;
            }
        }

        protected override void PerformSelect()
        {
            // When DataSource is set directly, DataBinding is raised before the select. With
            // DataSourceID, it is raised in the callback instead, just before the data is bound.
            if (!IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }
            // PerformSelect uses the view to query a data set.
            GetData().Select(CreateDataSourceSelectArguments(),
                new DataSourceViewSelectCallback(OnDataSourceViewSelectCallback));
            // These steps follow the Select call. They mark binding as finished and raise
            // DataBound afterwards.
            RequiresDataBinding = false;
            MarkAsDataBound();
            OnDataBound(EventArgs.Empty);
        }

        private void OnDataSourceViewSelectCallback(IEnumerable retrievedData)
        {
            // Check to determine if the control is using the DataSourceID property.
            if (IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }
            PerformDataBinding(retrievedData);
        }

        protected override void PerformDataBinding(IEnumerable retrievedData)
        {
            base.PerformDataBinding(retrievedData);

            // Convert the resulting data set (if any) to a DataView object; otherwise,
            // convert the result to IEnumerable object.
            if (retrievedData is IDataReader)
            {
                // Only the first result set of the reader ends up as the data source, as a
                // DataView.
                retrievedData = ConvertIDataReaderToIEnumerable(retrievedData as IDataReader);
            }
            else if ((retrievedData != null) &&
                      !(retrievedData is DataView) &&
                      !(retrievedData is Hashtable) &&
                      !(retrievedData is ArrayList) &&
                      !(retrievedData is System.Collections.Generic.IEnumerable<string>) &&
                      (retrievedData is System.Collections.ICollection))
            {
                // Arbitrary collections are turned into a DataView with one column per public
                // property. The types listed above are enumerated as they are.
                retrievedData = ConvertICollectionToDataView(retrievedData as System.Collections.ICollection);
            }
            
            if (retrievedData != null && !IsDesignTimeRender)
            {
                // The existing options and child controls are replaced only when data was
                // returned. A null result leaves the current options untouched.
                Options.Clear();
                this.Controls.Clear();
                
                if (retrievedData != null)
                {
                    if (!IsDesignTimeRender)
                    {
                        DataRowView row;
                        DictionaryEntry d;
                        string icon;
                        string tooltip;
                        int i = 0;
                        foreach (Object item in retrievedData)
                        {
                            if (item is DataRowView)
                            {
                                row = (item as DataRowView);
                                // Both an empty field name and an empty cell give no icon. A field
                                // name missing from the row makes the indexer throw.
                                if (DataField_Icon != string.Empty && (row[DataField_Icon].ToString() != string.Empty))
                                {
                                    icon = row[DataField_Icon].ToString();
                                }
                                else
                                {
                                    icon = null;
                                }
                                if (DataField_Tooltip != string.Empty && (row[DataField_Tooltip].ToString() != string.Empty))
                                {
                                    tooltip = row[DataField_Tooltip].ToString();
                                }
                                else
                                {
                                    tooltip = null;
                                }
                                // By default the value and text come from columns named "value"
                                // and "text".
                                AddOption(row[DataField_Value].ToString(), row[DataField_Text].ToString(), icon, tooltip);
                            }
                            else if (item is DictionaryEntry)
                            {
                                d = (DictionaryEntry)item;
                                // Hashtable entries use the key as the option value and the entry
                                // value as the text.
                                AddOption(d.Key.ToString(), d.Value.ToString(), null, null);
                            }
                            else
                            {
                                // Any other item gets its position as its value, counted only over
                                // items that reach this branch. For example, ["a","b"] gives the
                                // options 0/a and 1/b.
                                AddOption(i.ToString(), item.ToString(), null, null);
                                i++;
                            }
                        }
                    }
                }
            }
        }

        private IEnumerable ConvertIDataReaderToIEnumerable(IDataReader reader)
        {
            DataSet dataSet = new DataSet();
            do
            {
                DataTable schemaTable = reader.GetSchemaTable();
                DataTable dataTable = new DataTable();
                if (schemaTable != null)
                {
                    // A query returning records was executed
                    for (int i = 0; i < schemaTable.Rows.Count; i++)
                    {
                        DataRow dataRow = schemaTable.Rows[i];
                        string columnName = (string)dataRow["ColumnName"];
                        // The columns take their names and types from the reader's schema table,
                        // in schema order. The fill loop below relies on that order when it copies
                        // values by ordinal.
                        DataColumn column = new DataColumn(columnName, (Type)dataRow["DataType"]);
                        dataTable.Columns.Add(column);
                    }
                    dataSet.Tables.Add(dataTable);
                    // Fill the data table we just created 
                    while (reader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            dataRow[i] = reader.GetValue(i);
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                }
                else
                {
                    // No records were returned 
                    DataColumn column = new DataColumn("RowsAffected");
                    // A statement that returns no rows still produces a table: one RowsAffected
                    // column holding the reader's affected-row count.
                    dataTable.Columns.Add(column);
                    dataSet.Tables.Add(dataTable);
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = reader.RecordsAffected;
                    dataTable.Rows.Add(dataRow);
                }
            }
            while (reader.NextResult());

            // Only the first table is returned; later result sets are read and then dropped. A
            // reader with no result set at all leaves Tables empty, so this indexer throws.
            return dataSet.Tables[0].DefaultView;
        }

        private DataView ConvertICollectionToDataView(System.Collections.ICollection collection)
        {
            bool first = false;
            DataTable _dt = new DataTable();
            foreach (object item in collection)
            {
                PropertyDescriptorCollection columns = TypeDescriptor.GetProperties(item);

                // The columns come from the first item's properties only. An empty collection
                // gives a table with no columns and no rows.
                if (!first)
                {
                    first = true;
                    foreach (PropertyDescriptor p in columns)
                    {
                        DataColumn _dc = new DataColumn();
                        _dc.ColumnName = p.Name;
                        Type type = p.PropertyType;
                        // Nullable properties are not handled properly
                        // The driving type is the first generic argument
                        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            // DataColumn does not accept Nullable<T> as its type, so the
                            // underlying type is used. For example, int? becomes int.
                            type = type.GetGenericArguments()[0];
                        }
                        _dc.DataType = type;
                        _dt.Columns.Add(_dc);
                    }
                }
                DataRow _dr = _dt.NewRow();
                foreach (PropertyDescriptor p in columns)
                {
                    try
                    {
                        _dr[p.Name] = p.GetValue(item);
                    }
                    catch (Exception)
                    {
                        // A failed assignment of a null property value stores DBNull. Any other
                        // failure leaves the cell at its default.
                        if (p.GetValue(item) == null)
                        {
                            _dr[p.Name] = DBNull.Value;
                        }
                    }
                }
                _dt.Rows.Add(_dr);
            }
            return _dt.DefaultView;
        }

        [Description("The type of sorting to be applied to the list with options"),
        DefaultValue("SortType.None"),
        Category("Combobox settings"),Bindable(true)]
        /// <summary>
        /// Gets or sets the sorting algorithm of the options.
        /// </summary>
        public SortType Sort
        {
            get
            {
                Object o = ViewState["Sort"];
                if (o == null)
                {
                    return SortType.None;
                }

                return (SortType)o;
            }
            set
            {
                ViewState["Sort"] = value;
            }
        }


        /// <summary>
        /// Adds a new option to the combobox.
        /// </summary>
        /// <param name="Value">Value of the option.</param>
        /// <param name="Text">Text of the option.</param>
        /// <param name="Icon">Image of the option.</param>
        /// <param name="Tooltip">Tooltip of the option. It will appear on mouseover.</param>
        public void AddOption(string Value, string Text, string Icon, string Tooltip)
        {
            // The new option is appended with no check for duplicate values; the icon and tooltip
            // may be null.
            Option option = new Option();
            option.Value = Value;
            option.Text = Text;
            option.Icon = Icon;
            option.Tooltip = Tooltip;
            Options.Add(option);
        }

        /// <summary>
        /// Adds a new option to the combobox.
        /// </summary>
        /// <param name="Value">Value of the option.</param>
        /// <param name="Text">Text of the option.</param>
        /// <param name="Icon">Image of the option.</param>
        public void AddOption(string Value, string Text, string Icon)
        {
            AddOption(Value, Text, Icon, null);
        }

        /// <summary>
        /// Adds a new custom option to the combobox.
        /// </summary>
        /// <param name="Html">The custom option.</param>
        public void AddCustomOption(Literal Html)
        {
            Custom customOption = new Custom();
            customOption.InnerHtml = Html;
            CustomOptions.Add(customOption);
        }


        // ScriptManager registration helper
        private ScriptManagerHelper MyScriptManager;
        /// <summary> 
        /// OnInit initalizes MyScriptManager object
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            MyScriptManager = new ScriptManagerHelper(this);
            // Options declared in markup are already parsed at this point. Creating child controls
            // now makes them children before view state loads.
            if (_items != null || _customItems != null)
            {
                this.EnsureChildControls();
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Returns the ID or the ClientID of the control.
        /// </summary>
        /// <returns>The ID or the ClientID of the control.</returns>
        private string getId()
        {
            // The plain ID, not the ClientID, prefixes every rendered element ID and posted field
            // name. ClientID is used only when no ID is set.
            if (ID != null && !ID.Equals(string.Empty))
            {
                return ID;
            }
            else
            {
                return ClientID;
            }
        }

        /// <summary>
        /// Raise Postback
        /// </summary>
        /// <param name="eventArgument">eventArgument obtained from Request Collection</param>
        public void RaisePostBackEvent(string eventArgument)
        {
        }

        /// <summary>
        /// Raise Postback Data Changed
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// Load ViewState
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // The base state is restored first, so EnableViewState and the saved option XML are
            // read from the restored state.
            base.LoadViewState(savedState);
            if (EnableViewState)
            {
                deserializeCollection();
            }
        }

        /// <summary>
        /// Save ViewState
        /// </summary>
        protected override object SaveViewState()
        {
            if (EnableViewState)
            {
                // The options are serialized into ViewState before the base state is saved, so the
                // XML is included in it. SaveViewState runs before Render, so the stored values
                // are the unencoded ones.
                serializeCollection();
            }
            return base.SaveViewState();
        }
        
        /// <summary>
        /// Load Postback Data - Updates Value when the page is reloaded and EnableViewState is set to true
        /// </summary>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (EnableViewState)
            {
                string textboxValue = postCollection["ob_" + getId() + "Textbox"];
                string value = postCollection["ob_" + getId() + "Hidden"];
                // The keys must match the IDs given to the textbox and the hidden field in Render,
                // because both are built from getId(). Change is raised only when the posted text
                // or value differs from what ViewState holds.
                if (value != Value ||
                    textboxValue != Text)
                {
                    Value = value;
                    Text = textboxValue;

                    int i = 0;
                    // The first option whose value equals the posted value wins. With no match,
                    // SelectedIndex stays -1.
                    SelectedIndex = -1;
                    foreach (Option option in Options)
                    {
                        if (option.Value == Value)
                        {
                            SelectedIndex = i;
                            break;
                        }
                        i++;
                    }

                    OnChange(EventArgs.Empty);
                }
            }
            // Returning false means the framework never calls RaisePostDataChangedEvent. Change
            // has already been raised above, during the load-post-data phase.
            return false;
        }

        /// <summary>
        /// Serializes the options and the custom options collections into the ViewState.
        /// </summary>
        private void serializeCollection()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement xn;
            XmlNode xRoot = doc.CreateNode(XmlNodeType.Element, "combobox", "");
            foreach (Option option in Options)
            {
                xn = doc.CreateElement("option");
                xn.SetAttribute("value", option.Value);
                xn.SetAttribute("text", option.Text);
                xn.SetAttribute("icon", option.Icon);
                xn.SetAttribute("tooltip", option.Tooltip);
                xRoot.AppendChild(xn);
            }
            foreach (Custom customOption in CustomOptions)
            {
                xn = doc.CreateElement("custom_option");
                xn.InnerText = customOption.Html;
                xRoot.AppendChild(xn);
            }

            doc.AppendChild(xRoot);

            ViewState["ComboboxOptions"] = doc.OuterXml;
        }

        /// <summary>
        /// Deserializes the options and the custom options collections from the ViewState.
        /// </summary>
        private void deserializeCollection()
        {
            // We only want to load this collection from viewstate once, and not over the options declared in markup
            if (ViewState["ComboboxOptions"] == null || (_items != null && _items.Count > 0)) {
                return;
            }

            // Parsing is reached only when a list was saved and markup supplied no options. Saved
            // options therefore never duplicate options declared in markup.
            XmlDocument doc = new XmlDocument();
            // With no resolver, no external DTD or entity is fetched while the saved XML is
            // parsed.
            doc.XmlResolver = null;
            doc.LoadXml((string)ViewState["ComboboxOptions"]);
            // Saved custom options are restored only when markup declared none, so markup custom
            // options are not doubled.
            bool bCustomFromMarkup = _customItems != null && _customItems.Count > 0;

            if (doc.DocumentElement.HasChildNodes)
            {
                XmlNodeList nodes = doc.DocumentElement.ChildNodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Option elements always carry a value attribute and custom_option elements
                    // never do, so this attribute tells the two node kinds apart.
                    if (nodes[i].Attributes.GetNamedItem("value") != null)
                    {
                        AddOption(nodes[i].Attributes.GetNamedItem("value").Value,
                                  nodes[i].Attributes.GetNamedItem("text").Value,
                                  nodes[i].Attributes.GetNamedItem("icon").Value,
                                  nodes[i].Attributes.GetNamedItem("tooltip").Value);
                    }
                    else if (!bCustomFromMarkup)
                    {
                        Literal customHtml = new Literal();
                        customHtml.Text = nodes[i].InnerText;
                        AddCustomOption(customHtml);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a string for XML.
        /// </summary>
        /// <param name="sText">The string to encode.</param>
        /// <returns>The encoded string.</returns>
        private string XMLCdataEncode(string sText)
        {
            // The ampersand is replaced first so that the entities added afterwards are not
            // encoded twice. For example, a<b&c becomes a&lt;b&amp;c. Apostrophes are left as they
            // are; the attributes written here use double quotes.
            return sText.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Encodes a string for use inside a JavaScript string literal.
        /// </summary>
        /// <param name="sText">The string to encode.</param>
        /// <returns>The encoded string.</returns>
        private static string JSStringEncode(string sText)
        {
            // A null input yields an empty literal, so Value and Text can be passed without a
            // check.
            if (sText == null)
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(sText.Length);
            foreach (char c in sText)
            {
                // Quotes, the backslash and control characters below a space would end or break
                // the string literal. The characters <, > and & are escaped as well, so that a
                // value such as "</script>" cannot close the surrounding script block. U+2028 and
                // U+2029 are line terminators inside script strings.
                if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        
        private bool CheckAjaxPageInheritance()
        {
            // The walk starts at the base type of the page, because the runtime page type is a
            // class generated from the markup. Base types are compared by full type name as a
            // string, so no reference to that type is needed.
            Type baseType = this.Page.GetType().BaseType;
            while (baseType != null)
            {
                if (baseType.ToString() == "DrameTec.oboutAJAXPage")
                {
                    return true;
                }
                baseType = baseType.BaseType;
            }
            return false;
        }

        private string JoinOptionsValuesNumbers()
        {
            string returnStr = "";
            string originalValue = "";
            foreach (Option option in Options)
            {
                originalValue = Option.DecodeOptionValue(option.Value);
                if (returnStr != string.Empty)
                {
                    returnStr += ",";
                }
                // _items is not null here, because the Options getter in the loop header has
                // already created it. A value missing from ArrUsedValues counts as 1. The result
                // is a comma list such as "1,2,1", one entry per option in the current order.
                if (_items.ArrUsedValues[originalValue] != null)
                {
                    returnStr += _items.ArrUsedValues[originalValue].ToString();
                } 
                else
                {
                    returnStr += "1";
                }
            }
            return returnStr;
        }

        /// <summary>
        /// Creates the script for the javascript side of the combobox.
        /// </summary>
        /// <returns>The javascript script.</returns>
        private string createScript(string sComboboxId, string sTextBoxId, string sHiddenFieldId, string sImageDownId, string sImageUpId, int iRowsNeeded)
        {
            // This sorts the list in place after Render has already written the option rows. The
            // o_K entries below link each position in this order back to the rendered row index
            // through arrOptionIndexes, which is keyed by value.
            Options.Sort();

            System.Text.StringBuilder str = new System.Text.StringBuilder();
            // If o_lb is not defined yet, initialization is tried once more after 500 ms. There is
            // no further retry.
            str.Append("if(typeof(o_lb) == \"undefined\"){window.setTimeout(\"initCombobox__" + sComboboxId + "()\", 500);} else {initCombobox__" + sComboboxId + "();}");
            
            str.Append("var " + sComboboxId + ";");
            str.Append("function initCombobox__" + sComboboxId + "(){");

            str.Append("if(typeof(oboutCombobox) == \"undefined\"){");
            str.Append("alert(\"Fatal error. Please contact us at support@vendor.example\");");
            str.Append("return;}");

            str.Append("try{");

            // The arguments are passed by position, so their order must match the client-side
            // constructor exactly. Inserting or removing one shifts every argument that follows
            // it.
            str.Append(sComboboxId + " = new oboutCombobox(\"" + sComboboxId + "\",");
            str.Append("\"" + JSStringEncode(Value) + "\", ");
            str.Append("\"" + JSStringEncode(Text) + "\", ");
            str.Append(InnerWidth.ToString() + ", ");
            str.Append(Width.ToString() + ", ");
            // Boolean.ToString yields "True" or "False". Lower-casing turns these into the script
            // literals true and false.
            str.Append(AutoCloseEnable.ToString().ToLower() + ", ");
            str.Append(Expanded.ToString().ToLower() + ", ");
            str.Append(Cols.ToString() + ", ");
            str.Append(iRowsNeeded.ToString() + ", ");
            str.Append("\"" + sTextBoxId + "\", ");
            str.Append("\"" + sHiddenFieldId + "\", ");
            str.Append("\"" + sImageDownId + "\", ");
            str.Append("\"" + sImageUpId + "\", ");
            str.Append("\"" + ImagesURL_ArrowButtonDownOver + "\", ");
            str.Append("\"" + ImagesURL_ArrowButtonUpOver + "\", ");
            str.Append("\"" + CSSOption + "\", ");
            str.Append("\"" + CSSOptionOver + "\", ");
            str.Append("\"" + CSSButton + "\", ");
            str.Append("\"" + CSSButtonOver + "\", ");
            str.Append("\"" + CSSOptionIcon + "\", ");
            str.Append(Validate.ToString().ToLower() + ", ");
            str.Append(AutoValidate.ToString().ToLower() + ", ");
            str.Append(ReadOnly.ToString().ToLower() + ", ");
            str.Append(Enabled.ToString().ToLower() + ", ");
            str.Append("\"" + ((int)Mode).ToString() + "\", ");
            str.Append(OpenOnSuggest.ToString().ToLower() + ", ");
            str.Append("'" + Sort.ToString() + "', ");
            str.Append("'" + AlignContainer + "',");
            // Client handlers are written as raw script expressions, such as a function name, not
            // as quoted strings. An empty handler becomes the literal "".
            str.Append((OnClientKeyPress != string.Empty ? OnClientKeyPress : "\"\"") + ",");
            str.Append((OnClientOpen != string.Empty ? OnClientOpen : "\"\"") + ",");
            str.Append((OnClientClose != string.Empty ? OnClientClose : "\"\"") + ",");
            str.Append((OnAjaxError != string.Empty ? OnAjaxError : "\"\"") + ",");
            str.Append("\"" + AjaxMethod + "\",");
            str.Append("[" + JoinOptionsValuesNumbers() + "]);");

            // Populate oboutCombobox.o_m
            int i = 0;

            foreach (Option option in Options)
            {
                str.Append(sComboboxId + ".o_m['" + JSStringEncode(option.Value) + "']='" + JSStringEncode(option.Text) + "';");
                // arrOptionIndexes is filled by the option loop in Render, which runs before
                // createScript is called. Building the script earlier would give empty indexes
                // here.
                str.Append(sComboboxId + ".o_K[" + i.ToString() + "]=" + arrOptionIndexes[option.Value] + ";");
                i++;
            }

            str.Append(sComboboxId + ".o_i2();");

            // check that the version of the client script matches the server-side control
            str.Append("if(" + sComboboxId + ".version != \"" + sDLLVersion + "\") " +
                       "{alert(\"DLL and oboutCombobox.js versions do not match.\\n\\n" +
                       "DLL version " + sDLLVersion + "\\n" +
                       "oboutCombobox.js version \" + " + sComboboxId + ".version);}");

            if (OnClientChange != string.Empty || AutoPostbackEnable)
            {
                str.Append(sComboboxId + ".onChange = function() {");
                if (OnClientChange != string.Empty)
                {
                    str.Append(OnClientChange + "; ");
                }
                if (AutoPostbackEnable)
                {
                    // The postback uses the textbox's field name as the event target. Without
                    // __doPostBack, the first form on the page is submitted instead.
                    str.Append("if(typeof(__doPostBack) == 'function'){" +
                                "__doPostBack('ob_" + getId() + "Textbox', '');" +
                               "} else if(document.forms && document.forms[0]){" +
                                "document.forms[0].submit();" +
                               "}");
                }
                str.Append("};");
            }

            str.Append("}catch(e){" +
                       "alert(\"There was an error initializing obout Combobox with ID " + sComboboxId + ".\\n\\n" +
                       "\" + e.message + \"\\n\\nPlease contact support@vendor.example for help.\");" +
                       "}}");

            return str.ToString();
        }

        /// <summary>
        /// Gets the path to the stylesheet for appearance resources.
        /// </summary>
        private void GetStyleSheetPath()
        {
            string tempCSSPath;

            if (this.FolderStyle != string.Empty) //in case FolderStyle is set, use the stylesheet from that folder
            {
                // Path.Combine may insert a backslash, which is swapped for a slash so the result
                // works as a URL. For example, "~/styles/blue" becomes "~/styles/blue/style.css"
                // and is then resolved against the application root.
                tempCSSPath = Path.Combine(this.FolderStyle, "style.css");
                tempCSSPath = tempCSSPath.Replace("\\", "/");
                // Only a path that starts with "~" is resolved; any other path is used exactly as
                // given.
                if (tempCSSPath.IndexOf("~") == 0)
                {
                    CSSPath = this.ResolveUrl(tempCSSPath);
                }
                else
                {
                    CSSPath = tempCSSPath;
                }
            }
            else //use default from the assembly
            {
                // With no FolderStyle, the stylesheet URL points to the resource embedded in the
                // assembly.
                CSSPath = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.styles.default.style.css");
            }
        }

        /// <summary>
        /// Gets the path to the specific buttons images.
        /// </summary>
        private void GetImagesUrl()
        {
            if (String.IsNullOrEmpty(this.FolderStyle)) //use embeded resources from the assembly
            {
                this.ImagesURL_ArrowButtonDown = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.styles.default.combobox_arrow_down.gif");
                this.ImagesURL_ArrowButtonUp = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.styles.default.combobox_arrow_up.gif");
                this.ImagesURL_ArrowButtonDownOver = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.styles.default.combobox_arrow_down_over.gif");
                this.ImagesURL_ArrowButtonUpOver = this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.styles.default.combobox_arrow_up_over.gif");
            }
            else // else get resources from the FolderStyle directory
            {
                // Each image URL is the resolved folder followed by "/" and a fixed file name.
                this.ImagesURL_ArrowButtonDown = this.ResolveUrl(this.FolderStyle) + "/combobox_arrow_down.gif";
                this.ImagesURL_ArrowButtonUp = this.ResolveUrl(this.FolderStyle) + "/combobox_arrow_up.gif";
                this.ImagesURL_ArrowButtonDownOver = this.ResolveUrl(this.FolderStyle) + "/combobox_arrow_down_over.gif";
                this.ImagesURL_ArrowButtonUpOver = this.ResolveUrl(this.FolderStyle) + "/combobox_arrow_up_over.gif";
            }
        }

        protected virtual void CreateReferencesForAppearanceResources()
        {
            //create reference to stylesheet
            this.GetStyleSheetPath();

            //create references to buttons images
            this.GetImagesUrl();

            //if component is being rendered in a page inside the document HEAD and the CSS path is not empty
            if ( (this.Page.Header != null) && (this.CSSPath != null) && (!this.IsDesignTimeRender) )
            {
                // At run time the stylesheet link goes into the server-side head. When the page
                // has no such head, Render writes the link inline instead.
                HtmlLink _cssLink = new HtmlLink();
                _cssLink.Attributes.Add("type", "text/css");
                _cssLink.Attributes.Add("rel", "stylesheet");
                _cssLink.Href = this.CSSPath;
                this.Page.Header.Controls.Add(_cssLink);
            }
        }

        /********* PreRender event **********/
        protected override void OnPreRender(System.EventArgs e)
        {
            // This makes the page call LoadPostData on every postback, even though the posted
            // field names are not this control's UniqueID.
            this.Page.RegisterRequiresPostBack(this);

            //create references to stylesheet and images
            if (!this.IsDesignTimeRender)
            {
                this.CreateReferencesForAppearanceResources();
            }

            //these client script includes are rendered in OnPreRender event because the user is not obligated to put the Combobox inside a form tag when inside the header
            if (!MyScriptManager.IsClientScriptIncludeRegistered("oboutCombobox"))
            {
                // The include is registered under one key, so several comboboxes on the same page
                // load the script only once.
                MyScriptManager.RegisterClientScriptInclude("oboutCombobox", this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.scripts.oboutCombobox.js"));
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Render
        /// </summary>
        /// <param name="oWriter">HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter oWriter)
        {
            string sComboboxId = getId();

            bool renderTags = true;

            int iRowsNeeded = 0;

            TextBox textboxAtRuntime = new TextBox();
            textboxAtRuntime.ID = "ob_" + sComboboxId + "Textbox";

            HtmlInputHidden hiddenAtRuntime = new HtmlInputHidden();
            hiddenAtRuntime.ID = "ob_" + sComboboxId + "Hidden";

            HtmlImage ButtonDown = new HtmlImage();
            ButtonDown.ID = "ob_" + sComboboxId + "ButtonDown";

            HtmlImage ButtonUp = new HtmlImage();
            ButtonUp.ID = "ob_" + sComboboxId + "ButtonUp";
            
            // The Ajax loading feature is checked at render time and throws if the page does not
            // derive from the required base class.
            if ((AjaxMethod != string.Empty) && (AjaxMethod != null) && (!CheckAjaxPageInheritance()))
            {
                throw new Exception("Your page class must inherit oboutAJAXPage in order to use the Ajax loading feature.");
            }

            /**********STYLE RESOURCES**********/
            if (this.IsDesignTimeRender)
            {
                this.CreateReferencesForAppearanceResources();
            }

            oWriter.Write("\r\n\r\n<!--   obout Combobox component version " + sDLLVersion + "     www.vendor.example    (.NET dll) -->\r\n\r\n");
            if (renderTags)
            {

                if (this.Page.Header == null && (this.CSSPath != null))
                {
                    oWriter.Write("<link type=\"text/css\" rel=\"stylesheet\" href=\"" + this.CSSPath + "\" display=\"all\" />");
                }

                oWriter.Write("<div>"); //start of the main div

                //start creating the main table (textbox and buttons)
                oWriter.Write("<table class=\"ob_cbTables\" cellspacing=\"0\" width=\"" + this.Width + "\">");
                oWriter.Write("<tr>");
                oWriter.Write("<td id=\"ob_" + sComboboxId + "TopContainer\" class=\"" + CSSTopContainer + "\" width=\"" + this.Width + "\">"
                              + "<table class=\"ob_cbTables\" cellspacing=\"0\" width=\"100%\"><tr><td width=\"100%\">");

                //Add Textbox---
                textboxAtRuntime.Attributes["class"] = CSSTextbox;
                textboxAtRuntime.Attributes["autocomplete"] = "off";
                // The textbox width is 30 pixels less than the control width, which leaves room
                // for the arrow button. The default Width of 180 gives 150px.
                textboxAtRuntime.Attributes["style"] = "width:" + (Width - 30) + "px;";
                // A tab index is written only when it is positive, so 0 keeps the browser's
                // default tab order.
                if (TabIndex > 0)
                {
                    textboxAtRuntime.Attributes["tabindex"] = TabIndex.ToString();
                }
                if (ReadOnly == true)
                {
                    textboxAtRuntime.ReadOnly = true;
                }
                textboxAtRuntime.Enabled = this.Enabled;
                textboxAtRuntime.Text = Text;
                textboxAtRuntime.RenderControl(oWriter);

                hiddenAtRuntime.Value = Value;
                hiddenAtRuntime.RenderControl(oWriter);

                oWriter.Write("</td>");
                // In Textbox mode the button cell is still rendered but hidden, so the client
                // script can still find the button elements.
                oWriter.Write("<td class=\"ob_cbButtonContainer\" align=\"right\"" + (Mode == ComboboxMode.Textbox ? " style=\"display: none;\"" : "") + "><div class=\"ob_cbButtonContainer\">");

                //Add Image buttons
                ButtonDown.Src = ImagesURL_ArrowButtonDown;
                ButtonDown.Attributes["class"] = CSSButton;
                ButtonDown.RenderControl(oWriter);

                if (!this.IsDesignTimeRender)
                {
                    ButtonUp.Src = ImagesURL_ArrowButtonUp;
                    // The up arrow starts out hidden and is not rendered at design time.
                    ButtonUp.Attributes["style"] = "display: none;";
                    ButtonUp.Attributes["class"] = CSSButton;
                    ButtonUp.RenderControl(oWriter);
                }

                oWriter.Write("</div></td>");
                //end Image buttons
                oWriter.Write("</tr>");

                oWriter.Write("</table></td></tr><tr><td>");
                //end creating the main table

                if (!this.IsDesignTimeRender)
                {

                    //start creating the inner div (Options/CustomOptions container)
                    string sCustomHeight = ""; //height of the Container
                    // A Height of 0 or less writes no height, so the container takes its height
                    // from its content.
                    if (Height > 0)
                    {
                        sCustomHeight = "height:" + Height + "px;";
                    }
                    oWriter.Write("<div id=\"ob_" + sComboboxId + "Container\" style=\"overflow:auto;position:absolute;display:none; width:" + InnerWidth + "px; " + sCustomHeight + "\" class=\"" + CSSContainer + "\" onclick=\"event.cancelBubble=true;if(event.stopPropagation) {event.stopPropagation();}\">");

                    //start creating the Options/CustomOptions table
                    int iNumberOfRows = (int)System.Math.Ceiling(((double)this.Options.Count + this.CustomOptions.Count) / this.Cols);

                    // iNumberOfRows, computed just above, is the row count of the first column:
                    // ceil((Options.Count + CustomOptions.Count) / Cols). For example, 7 options
                    // and 2 custom options over 2 columns give ceil(9/2) = 5. The double cast
                    // keeps the division from truncating before Ceiling runs.
                    oWriter.Write("<table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td valign=\"top\">"
                                + "<table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tbody>");
                    int iCurrentRowNumber = 0, iCurrentOptionIndex = 0, Counter = 0;
                    // Only the first column's row count reaches the client script. At design time
                    // this block is skipped, but no script is built then either.
                    iRowsNeeded = iNumberOfRows; //used to populate the container width/height

                    // This runs before sorting and before value encoding. SelectedIndex therefore
                    // points into the list in the order it had until now, and Value gets the
                    // option's value as it was before encoding. Moving this below the sort would
                    // make the same index pick a different option.
                    if (SelectedIndex >= 0 && SelectedIndex < Options.Count)
                    {
                        Value = Options[SelectedIndex].Value;
                        Text = Options[SelectedIndex].Text;
                    }

                    //sort methods
                    //sort alphabetically ascending or descending
                    if (Sort == SortType.Asc)
                    {
                        Options.Sort();
                    } else if (Sort == SortType.Desc) {
                        Options.SortDescending();
                    }
                    
                    foreach (Option option in Options)
                    {
                        // Values are rewritten in place and shared with Options.ArrUsedValues.
                        // Everything below this loop, including arrOptionIndexes and the script's
                        // o_m and o_K keys, sees the encoded values. JoinOptionsValuesNumbers
                        // decodes them again to look up use counts.
                        option.Value = Option.EncodeOptionValue(option.Value, Options.ArrUsedValues);
                    }

                    // Add options to container
                    foreach (Option option in Options)
                    {
                        // When the current column is full, a new column table is opened and the
                        // row count is recomputed for the options that remain.
                        if (iCurrentRowNumber == iNumberOfRows)
                        {
                            if (iCurrentOptionIndex <= this.Options.Count - 1)
                            {
                                oWriter.Write("</tbody></table></td><td valign=\"top\"><table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tbody>");
                            }
                            Counter = Counter + 1;
                            iCurrentRowNumber = 0;
                            // Each column break divides the options still to place by the columns
                            // still free. For example, 7 options, no custom options and Cols 3
                            // give ceil(7/3) = 3 rows in the first column. After 3 options,
                            // Counter is 1 and the next column gets ceil((7-3)/(3-1)) = 2 rows.
                            // After 5 options, Counter is 2 and the last column gets
                            // ceil((7-5)/(3-2)) = 2 rows, giving columns of 3, 2 and 2.
                            iNumberOfRows = (int)System.Math.Ceiling((double)(this.Options.Count - iCurrentOptionIndex + this.CustomOptions.Count) / (this.Cols - Counter));
                        }

                        iCurrentRowNumber++;

                        string sOptionIcon = "";
                        oWriter.Write("<tr>");

                        //check for icon for current option
                        if (option.Icon != string.Empty)
                        {
                            sOptionIcon = "<img class=\"" + CSSOptionIcon + "\" src=\"" + XMLCdataEncode(option.Icon) + "\" alt=\"\"/>";
                        }

                        //Option start
                        oWriter.Write("<td width=\"100%\">");
                        oWriter.Write("<table width=\"100%\" class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\"><tr title=\"" + XMLCdataEncode(option.Tooltip) + "\">");
						if (sOptionIcon == string.Empty)
						{
							// Option cell IDs use the render index, which counts from 0 in the
							// sorted order. Empty text is written as a non-breaking space so the
							// cell is not left empty.
							oWriter.Write("<td colspan=\"2\" class=\"" + CSSOption + "\" id=\"ob_" + sComboboxId + "Option" + iCurrentOptionIndex + "\">" + (option.Text != string.Empty ? XMLCdataEncode(option.Text) : "&#160;") + "</td>");
						}
						else
						{
							oWriter.Write("<td class=\"ob_cbOptionIconContainer\">" + sOptionIcon + "</td>");
							oWriter.Write("<td class=\"" + CSSOption + "\" id=\"ob_" + sComboboxId + "Option" + iCurrentOptionIndex + "\">" + (option.Text != string.Empty ? XMLCdataEncode(option.Text) : "&#160;") + "</td>");
						}
                        // Once the row is closed, the option's encoded value is mapped to its
                        // render index for the o_K lines in createScript. Hashtable.Add throws on
                        // a key already present, so within one render every encoded value must be
                        // distinct.
                        oWriter.Write("</tr></table></td></tr>");
                        //Option end

                        this.arrOptionIndexes.Add(option.Value, iCurrentOptionIndex);
                        iCurrentOptionIndex++;
                    }
                    // Custom option IDs have their own numbering, which starts again at 0.
                    iCurrentOptionIndex = 0;
                    // end adding options


                    // add custom options to container
                    foreach (Custom Custom in CustomOptions)
                    {
                        // Custom options keep filling the current column after the regular
                        // options. A break here counts only the custom options that remain.
                        if (iCurrentRowNumber == iNumberOfRows)
                        {
                            if (iCurrentOptionIndex <= this.CustomOptions.Count - 1)
                            {
                                oWriter.Write("</tbody></table></td><td valign=\"top\"><table class=\"ob_cbTables\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tbody>");
                            }
                            iCurrentRowNumber = 0;
                            Counter++;
                            iNumberOfRows = (int)System.Math.Ceiling((double)(CustomOptions.Count - iCurrentOptionIndex) / (this.Cols-Counter));							
                        }

                        iCurrentRowNumber++;

                        oWriter.Write("<tr>");
                        oWriter.Write("<td colspan=\"2\" id=\"ob_" + sComboboxId + "CustomOption" + iCurrentOptionIndex + "\" >");
                        Custom.RenderControl(oWriter);
                        // Each custom option is removed from the child controls right after it is
                        // written into the container.
                        Controls.Remove(Custom);
                        oWriter.Write("</td></tr>");
                        iCurrentOptionIndex++;
                    }
                    // end adding custom options

                    oWriter.Write("</tbody></table></td></tr></table>");
                    //end creating the Options/CustomOptions table

                    oWriter.Write("</div></td></tr></table></div>");
                    //end creating the inner div and the main div

                    if (!this.IsDesignTimeRender)
                    {
						//add iframe
						oWriter.Write("<iframe id=\"ob_" + sComboboxId + "IFrame\" style=\"display:none; position:absolute; left:0px; top:0px;\" src=\"javascript: //\" frameBorder=\"0\" scrolling=\"no\"></iframe>");
					}
                }
            }

            //add script at the end
            if (!this.IsDesignTimeRender)
            {
                string clientScriptTags = "";
                bool isPageClientScript = true;

                clientScriptTags = createScript(sComboboxId, textboxAtRuntime.ClientID, hiddenAtRuntime.ClientID, ButtonDown.ClientID, ButtonUp.ClientID, iRowsNeeded);

                try
                {
                    // This throws when the control is not inside a server form, and the catch
                    // below turns that into a flag.
                    this.Page.VerifyRenderingInServerForm(this);
                }
                catch (Exception)
                {
                    isPageClientScript = false;
                }

                //register the script when the Combobox is rendered inside a server form
                if (isPageClientScript)
                {
                    if (!CheckAjaxPageInheritance())
                    {
                        // On ordinary pages the script is registered as a startup script keyed by
                        // ClientID, which runs after the page markup.
                        MyScriptManager.RegisterStartupScript(this.ClientID, clientScriptTags, true);
                    }
                    else
                    {
                        // On pages that derive from the Ajax base class, the script is written
                        // inline next to the control instead.
                        oWriter.Write("<script type=\"text/javascript\">" + clientScriptTags + "</script>");
                    }
                }

                //add script in the body when the Combobox is not rendered inside a server form
                if (!isPageClientScript)
                {
                    if (!MyScriptManager.IsClientScriptBlockRegistered("oboutCombobox"))
                    {
                        // An empty block under the same key marks the include as already written.
                        // Other comboboxes outside a form then write only their own init script.
                        MyScriptManager.RegisterClientScriptBlock("oboutCombobox", "", true);
                        oWriter.Write("<script type=\"text/javascript\" src=\"" + this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "jaltaLix.resources.scripts.oboutCombobox.js") + "\"></script>");
                    }
                    oWriter.Write("<script type=\"text/javascript\">" + clientScriptTags + "</script>");
                }
            }

            oWriter.Write("\r\n\r\n<!--   obout Combobox component version " + sDLLVersion + "     www.vendor.example    (.NET dll) -->\r\n\r\n");
        } //end render event

    }//end public class Combobox
}//end namespace
