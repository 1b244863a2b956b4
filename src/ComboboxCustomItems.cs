using System;
using System.Collections;

namespace DrameTec.Combobox
{
    /// <summary>
    /// The collection of the custom options of a combobox.
    /// </summary>
    public class ComboboxCustomItems : CollectionBase
    {
        public Custom this[int index]
        {
            get { return (Custom)List[index]; }
        }

        public void Add(Custom custom)
        {
            List.Add(custom);
        }
    }
}
