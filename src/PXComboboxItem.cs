/*
 * Pairs display text with a separate value; ToString returns Text, so a list showing items by
 * ToString displays Text while code reads Value.
 */
using System.Windows.Forms;

namespace FormBuilder
{
    public class PXComboboxItem
    {
        private string _text;
        private string _value;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public override string ToString()
        {
            return Text;
        }
    }
}
