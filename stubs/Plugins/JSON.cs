// Stand-in for the SimpleJSON plug-in's JSON class: Parse reads objects, strings and plain values.
using System;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            int i = 0;
            return ParseValue(aJSON, ref i);
        }

        static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (s[i] == '"')
                return new JSONData(ParseString(s, ref i));

            // Arrays are not parsed. A '[' is read as the start of a plain word, where SimpleJSON
            // builds a JSONArray.
            if (s[i] != '{')
            {
                int start = i;
                while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0)
                    ++i;
                string word = s.Substring(start, i - start);
                return word == "null" ? null : new JSONData(word);
            }

            JSONClass node = new JSONClass();
            ++i;
            SkipSpace(s, ref i);
            if (s[i] == '}')
            {
                ++i;
                return node;
            }
            while (true)
            {
                SkipSpace(s, ref i);
                string key = ParseString(s, ref i);
                SkipSpace(s, ref i);
                if (s[i++] != ':')
                    throw new FormatException("JSON: ':' expected at " + (i - 1));
                node[key] = ParseValue(s, ref i);
                SkipSpace(s, ref i);
                char c = s[i++];
                if (c == '}')
                    return node;
                if (c != ',')
                    throw new FormatException("JSON: ',' or '}' expected at " + (i - 1));
            }
        }

        static string ParseString(string s, ref int i)
        {
            if (s[i++] != '"')
                throw new FormatException("JSON: string expected at " + (i - 1));
            StringBuilder sb = new StringBuilder();
            for (char c = s[i++]; c != '"'; c = s[i++])
            {
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                c = s[i++];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
                    // The escapes \b and \f give the bare letter here, where SimpleJSON gives
                    // backspace and form feed.
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                ++i;
        }
    }
}
