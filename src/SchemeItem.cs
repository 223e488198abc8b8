namespace TelneRio
{
    /// <summary>
    /// One colour scheme of the project: the ID a page-title command carries and the file it
    /// comes from.
    /// </summary>
    public class SchemeItem
    {
        private short _schemeID;
        private string _schemeFileName;

        public SchemeItem(short schemeID, string schemeFileName)
        {
            _schemeID = schemeID;
            _schemeFileName = schemeFileName;
        }

        public short SchemeID
        {
            get { return _schemeID; }
        }

        public string SchemeFileName
        {
            get { return _schemeFileName; }
        }
    }
}
