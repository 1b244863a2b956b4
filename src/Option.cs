using System;
using System.Collections;
using System.Web.UI;

namespace DrameTec.Combobox
{
    /// <summary>
    /// An option of the combobox, declared in markup inside Options or created by AddOption.
    /// </summary>
    public class Option : Control
    {
        private string _value = "", _text = "", _icon = "", _tooltip = "";

        /// <summary>
        /// Separates the sequence number from the original value in an encoded value.
        /// </summary>
        private const char EncodedValueSeparator = ':';

        /// <summary>
        /// Gets or sets the value of the option.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the text of the option.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the url of the image shown beside the option.
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set { _icon = value ?? ""; }
        }

        /// <summary>
        /// Gets or sets the tooltip of the option, shown on mouseover.
        /// </summary>
        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value ?? ""; }
        }

        /// <summary>
        /// Encodes a value so that it is unique within one combobox, even where options share it.
        /// The encoded value is the number of options that used the value so far, a separator and the value,
        /// so that it never looks like an array index to the client script.
        /// </summary>
        /// <param name="value">The original value.</param>
        /// <param name="usedValues">Counts how many options share each original value.</param>
        /// <returns>The encoded value.</returns>
        public static string EncodeOptionValue(string value, Hashtable usedValues)
        {
            int used = usedValues[value] == null ? 1 : (int)usedValues[value] + 1;
            usedValues[value] = used;
            return used.ToString() + EncodedValueSeparator + value;
        }

        /// <summary>
        /// Gives back the original value of an encoded value.
        /// </summary>
        /// <param name="value">The encoded value.</param>
        /// <returns>The original value.</returns>
        public static string DecodeOptionValue(string value)
        {
            return value.Substring(value.IndexOf(EncodedValueSeparator) + 1);
        }
    }
}
