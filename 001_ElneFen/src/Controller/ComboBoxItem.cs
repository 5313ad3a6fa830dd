namespace ElneFen.Controller
{
    /// <summary>
    /// An item of a combo box: the value it stands for and the text it shows.
    /// </summary>
    public class ComboBoxItem
    {
        private object _value;
        private string _text;

        public ComboBoxItem(object value, string text)
        {
            _value = value;
            _text = text;
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
