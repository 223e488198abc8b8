namespace TelneRio
{
    /// <summary>
    /// A list entry that shows its name and carries a value.
    /// </summary>
    public class ListBoxItem
    {
        private string _name;
        private string _value;

        public ListBoxItem(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public string Value
        {
            get { return _value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
