namespace DrameTec.Combobox
{
    /// <summary>
    /// The mode in which the combobox works: with its dropdown button, or as a textbox with suggestions alone.
    /// </summary>
    public enum ComboboxMode
    {
        Combobox,
        Textbox
    }
}
