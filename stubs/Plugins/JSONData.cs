// Stand-in for the SimpleJSON plug-in's JSONData: a single value (kept as its text).
namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public override string Value
        {
            get { return m_Data; }
        }

        public override string ToString()
        {
            return Quote(m_Data);
        }
    }
}
