namespace DrameTec.Combobox
{
    /// <summary>
    /// The order in which the options are rendered.
    /// </summary>
    public enum SortType
    {
        None,
        Asc,
        Desc
    }
}
