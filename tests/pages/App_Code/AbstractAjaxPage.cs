// An abstract page class between a page and the AJAX page class.
public abstract class AbstractAjaxPage : DrameTec.oboutAJAXPage
{
}
