/*
 * Reads a JSON text by recursive descent over one index that every step advances by reference.
 * Parse starts at 0; Value skips spaces and chooses by the first character, between objects,
 * arrays, strings and bare words; objects and arrays call Value again for each member. Text reads
 * quoted strings with their escapes. Running past the end of the text throws
 * IndexOutOfRangeException from the string indexer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuranNavigator.DataBuilder
{
    /// <summary>
    /// Minimal JSON reader for the quran-json files: objects become Dictionary&lt;string, object&gt;,
    /// arrays List&lt;object&gt;, numbers double.
    /// </summary>
    static class Json
    {
        public static object Parse(string s)
        {
            int i = 0;
            return Value(s, ref i);
        }

        static void Skip(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        static object Value(string s, ref int i)
        {
            Skip(s, ref i);
            char c = s[i];
            if (c == '{')
            {
                var map = new Dictionary<string, object>();
                i++; Skip(s, ref i);
                if (s[i] == '}') { i++; return map; }
                while (true)
                {
                    Skip(s, ref i);
                    string key = Text(s, ref i);
                    Skip(s, ref i);
                    // The reported position is the one just after the character that was read.
                    if (s[i++] != ':') throw new FormatException("':' expected at " + i);
                    map[key] = Value(s, ref i);
                    Skip(s, ref i);
                    // After a member exactly one character is consumed: '}' ends the object, and
                    // any other character, normally a comma, goes on to the next key.
                    if (s[i++] == '}') return map;
                }
            }
            if (c == '[')
            {
                var list = new List<object>();
                i++; Skip(s, ref i);
                if (s[i] == ']') { i++; return list; }
                while (true)
                {
                    list.Add(Value(s, ref i));
                    Skip(s, ref i);
                    if (s[i++] == ']') return list;
                }
            }
            if (c == '"') return Text(s, ref i);
            int start = i;
            while (i < s.Length && "+-.0123456789Eaeflnrstu".IndexOf(s[i]) >= 0) i++;
            string word = s.Substring(start, i - start);
            if (word == "true") return true;
            if (word == "false") return false;
            if (word == "null") return null;
            // The invariant culture makes '.' the decimal point whatever the locale; every number
            // comes back as a double.
            return double.Parse(word, CultureInfo.InvariantCulture);
        }

        static string Text(string s, ref int i)
        {
            var sb = new StringBuilder();
            // Skips the opening quote.
            i++;
            while (s[i] != '"')
            {
                char c = s[i++];
                if (c != '\\') { sb.Append(c); continue; }
                c = s[i++];
                switch (c)
                {
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
                    // \", \\ and \/ fall through to here and add the character itself.
                    default: sb.Append(c); break;
                }
            }
            // Skips the closing quote.
            i++;
            return sb.ToString();
        }
    }
}
