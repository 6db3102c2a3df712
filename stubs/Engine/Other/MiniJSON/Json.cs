// Stand-in for the MiniJSON plugin (not here). Deserialize gives Dictionary<string, object>,
// List<object>, long, double, string, bool or null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
    public static class Json
    {
        // Null when the text is not valid JSON.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                Parser p = new Parser(json);
                object value = p.ReadValue();
                p.SkipSpace();
                return p.AtEnd ? value : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private sealed class Parser
        {
            private readonly string m_Text;
            private int m_Pos;

            public Parser(string text)
            {
                m_Text = text;
            }

            public bool AtEnd { get { return m_Pos >= m_Text.Length; } }

            public void SkipSpace()
            {
                while (!AtEnd && char.IsWhiteSpace(m_Text[m_Pos]))
                {
                    m_Pos++;
                }
            }

            private char Next()
            {
                if (AtEnd)
                {
                    throw new FormatException("unexpected end of JSON");
                }
                return m_Text[m_Pos++];
            }

            private void Expect(string word)
            {
                if (string.CompareOrdinal(m_Text, m_Pos, word, 0, word.Length) != 0)
                {
                    throw new FormatException("bad JSON at " + m_Pos);
                }
                m_Pos += word.Length;
            }

            public object ReadValue()
            {
                SkipSpace();
                char c = AtEnd ? '\0' : m_Text[m_Pos];
                switch (c)
                {
                    case '{': return ReadObject();
                    case '[': return ReadArray();
                    case '"': return ReadString();
                    case 't': Expect("true"); return true;
                    case 'f': Expect("false"); return false;
                    case 'n': Expect("null"); return null;
                    default:
                        if (c == '-' || char.IsDigit(c))
                        {
                            return ReadNumber();
                        }
                        throw new FormatException("bad JSON at " + m_Pos);
                }
            }

            private Dictionary<string, object> ReadObject()
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                m_Pos++;
                SkipSpace();
                if (!AtEnd && m_Text[m_Pos] == '}')
                {
                    m_Pos++;
                    return dict;
                }
                while (true)
                {
                    SkipSpace();
                    if (AtEnd || m_Text[m_Pos] != '"')
                    {
                        throw new FormatException("expected a key at " + m_Pos);
                    }
                    string key = ReadString();
                    SkipSpace();
                    if (Next() != ':')
                    {
                        throw new FormatException("expected ':' at " + m_Pos);
                    }
                    dict[key] = ReadValue();
                    SkipSpace();
                    char sep = Next();
                    if (sep == '}')
                    {
                        return dict;
                    }
                    if (sep != ',')
                    {
                        throw new FormatException("expected ',' at " + m_Pos);
                    }
                }
            }

            private List<object> ReadArray()
            {
                List<object> list = new List<object>();
                m_Pos++;
                SkipSpace();
                if (!AtEnd && m_Text[m_Pos] == ']')
                {
                    m_Pos++;
                    return list;
                }
                while (true)
                {
                    list.Add(ReadValue());
                    SkipSpace();
                    char sep = Next();
                    if (sep == ']')
                    {
                        return list;
                    }
                    if (sep != ',')
                    {
                        throw new FormatException("expected ',' at " + m_Pos);
                    }
                }
            }

            private string ReadString()
            {
                StringBuilder sb = new StringBuilder();
                m_Pos++;
                while (true)
                {
                    char c = Next();
                    if (c == '"')
                    {
                        return sb.ToString();
                    }
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    char e = Next();
                    switch (e)
                    {
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            if (m_Pos + 4 > m_Text.Length)
                            {
                                throw new FormatException("bad \\u escape");
                            }
                            sb.Append((char)int.Parse(m_Text.Substring(m_Pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                            m_Pos += 4;
                            break;
                        default: sb.Append(e); break;
                    }
                }
            }

            private object ReadNumber()
            {
                int start = m_Pos;
                while (!AtEnd && "+-0123456789.eE".IndexOf(m_Text[m_Pos]) >= 0)
                {
                    m_Pos++;
                }
                string s = m_Text.Substring(start, m_Pos - start);
                if (s.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l))
                {
                    return l;
                }
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                {
                    return d;
                }
                throw new FormatException("bad number '" + s + "'");
            }
        }
    }
}
