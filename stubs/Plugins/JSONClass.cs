// Stand-in for the SimpleJSON plug-in's JSONClass: a JSON object, its members in the order they were set.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        private List<string> m_Keys = new List<string>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                // A missing key gives null here, where SimpleJSON returns a lazy-creator node.
                return m_Dict.TryGetValue(aKey, out node) ? node : null;
            }
            set
            {
                if (!m_Dict.ContainsKey(aKey))
                    m_Keys.Add(aKey);
                m_Dict[aKey] = value;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < m_Keys.Count; ++i)
            {
                JSONNode node = m_Dict[m_Keys[i]];
                sb.Append(i == 0 ? "" : ",").Append(Quote(m_Keys[i])).Append(':').Append(ReferenceEquals(node, null) ? "null" : node.ToString());
            }
            return sb.Append('}').ToString();
        }
    }
}
