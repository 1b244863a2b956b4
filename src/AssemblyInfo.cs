using System.Web.UI;

[assembly: WebResource("jaltaLix.resources.scripts.oboutCombobox.js", "text/javascript")]
[assembly: WebResource("jaltaLix.resources.styles.default.style.css", "text/css")]
[assembly: WebResource("jaltaLix.resources.styles.default.combobox_arrow_down.gif", "image/gif")]
[assembly: WebResource("jaltaLix.resources.styles.default.combobox_arrow_up.gif", "image/gif")]
[assembly: WebResource("jaltaLix.resources.styles.default.combobox_arrow_down_over.gif", "image/gif")]
[assembly: WebResource("jaltaLix.resources.styles.default.combobox_arrow_up_over.gif", "image/gif")]
