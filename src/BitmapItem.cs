namespace TelneRio
{
    /// <summary>
    /// A bitmap or font of the project: its file name, its ID and the data sent to the panel.
    /// </summary>
    public class BitmapItem
    {
        private string _name;
        private int _id;
        private byte[] _data;

        public BitmapItem(string name, int id, byte[] data)
        {
            _name = name;
            _id = id;
            _data = data;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int ID
        {
            get { return _id; }
        }

        public byte[] Data
        {
            get { return _data; }
        }
    }
}
