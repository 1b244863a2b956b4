using System;
using System.Collections;

namespace DrameTec.Combobox
{
    /// <summary>
    /// The collection of the options of a combobox.
    /// </summary>
    public class ComboboxItems : CollectionBase
    {
        private Hashtable arrUsedValues = new Hashtable();

        /// <summary>
        /// Counts how many options share each original value; filled as the values are encoded.
        /// </summary>
        public Hashtable ArrUsedValues
        {
            get { return arrUsedValues; }
        }

        public Option this[int index]
        {
            get { return (Option)List[index]; }
        }

        public void Add(Option option)
        {
            List.Add(option);
        }

        /// <summary>
        /// Sorts the options ascending by text.
        /// </summary>
        public void Sort()
        {
            InnerList.Sort(new OptionTextComparer(1));
        }

        /// <summary>
        /// Sorts the options descending by text.
        /// </summary>
        public void SortDescending()
        {
            InnerList.Sort(new OptionTextComparer(-1));
        }

        private class OptionTextComparer : IComparer
        {
            private int direction;

            public OptionTextComparer(int direction)
            {
                this.direction = direction;
            }

            public int Compare(object x, object y)
            {
                return direction * String.Compare(((Option)x).Text, ((Option)y).Text);
            }
        }
    }
}
