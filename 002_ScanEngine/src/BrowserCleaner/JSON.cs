using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace BrowserCleaner
{
    /// <summary>
    /// Reads and writes the JSON files of Chromium-based browsers and Firefox. Objects come back as
    /// Hashtable, arrays as ArrayList, numbers as long (or double when they have a fraction or do
    /// not fit), true/false as bool and null as null. JsonDecode returns null for text that is not
    /// valid JSON.
    /// </summary>
    public class JSON
    {
        public static object JsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }
            int index = 0;
            bool success = true;
            object value = ParseValue(json, ref index, ref success);
            SkipWhite(json, ref index);
            return (success && index == json.Length) ? value : null;
        }

        public static string JsonEncode(object json)
        {
            StringBuilder builder = new StringBuilder();
            return SerializeValue(json, builder) ? builder.ToString() : null;
        }

        private static void SkipWhite(string json, ref int index)
        {
            while (index < json.Length && char.IsWhiteSpace(json[index]))
            {
                index++;
            }
        }

        private static object ParseValue(string json, ref int index, ref bool success)
        {
            SkipWhite(json, ref index);
            if (index >= json.Length)
            {
                success = false;
                return null;
            }
            char c = json[index];
            if (c == '{')
            {
                return ParseObject(json, ref index, ref success);
            }
            if (c == '[')
            {
                return ParseArray(json, ref index, ref success);
            }
            if (c == '"')
            {
                return ParseString(json, ref index, ref success);
            }
            if (c == '-' || char.IsDigit(c))
            {
                return ParseNumber(json, ref index, ref success);
            }
            if (string.CompareOrdinal(json, index, "true", 0, 4) == 0)
            {
                index += 4;
                return true;
            }
            if (string.CompareOrdinal(json, index, "false", 0, 5) == 0)
            {
                index += 5;
                return false;
            }
            if (string.CompareOrdinal(json, index, "null", 0, 4) == 0)
            {
                index += 4;
                return null;
            }
            success = false;
            return null;
        }

        private static Hashtable ParseObject(string json, ref int index, ref bool success)
        {
            Hashtable table = new Hashtable();
            index++;
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == '}')
            {
                index++;
                return table;
            }
            while (success)
            {
                SkipWhite(json, ref index);
                if (index >= json.Length || json[index] != '"')
                {
                    success = false;
                    break;
                }
                string name = ParseString(json, ref index, ref success);
                SkipWhite(json, ref index);
                if (!success || index >= json.Length || json[index] != ':')
                {
                    success = false;
                    break;
                }
                index++;
                object value = ParseValue(json, ref index, ref success);
                table[name] = value;
                SkipWhite(json, ref index);
                if (index < json.Length && json[index] == ',')
                {
                    index++;
                    continue;
                }
                if (index < json.Length && json[index] == '}')
                {
                    index++;
                    break;
                }
                success = false;
            }
            return table;
        }

        private static ArrayList ParseArray(string json, ref int index, ref bool success)
        {
            ArrayList array = new ArrayList();
            index++;
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == ']')
            {
                index++;
                return array;
            }
            while (success)
            {
                array.Add(ParseValue(json, ref index, ref success));
                SkipWhite(json, ref index);
                if (index < json.Length && json[index] == ',')
                {
                    index++;
                    continue;
                }
                if (index < json.Length && json[index] == ']')
                {
                    index++;
                    break;
                }
                success = false;
            }
            return array;
        }

        private static string ParseString(string json, ref int index, ref bool success)
        {
            StringBuilder s = new StringBuilder();
            index++;
            while (index < json.Length)
            {
                char c = json[index++];
                if (c == '"')
                {
                    return s.ToString();
                }
                if (c != '\\')
                {
                    s.Append(c);
                    continue;
                }
                if (index >= json.Length)
                {
                    break;
                }
                c = json[index++];
                switch (c)
                {
                    case 'b': s.Append('\b'); break;
                    case 'f': s.Append('\f'); break;
                    case 'n': s.Append('\n'); break;
                    case 'r': s.Append('\r'); break;
                    case 't': s.Append('\t'); break;
                    case 'u':
                        if (index + 4 > json.Length)
                        {
                            success = false;
                            return s.ToString();
                        }
                        s.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        index += 4;
                        break;
                    default: s.Append(c); break;
                }
            }
            success = false;
            return s.ToString();
        }

        private static object ParseNumber(string json, ref int index, ref bool success)
        {
            int start = index;
            while (index < json.Length && "0123456789+-.eE".IndexOf(json[index]) != -1)
            {
                index++;
            }
            string number = json.Substring(start, index - start);
            long l;
            if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
            {
                return l;
            }
            double d;
            if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            success = false;
            return null;
        }

        private static bool SerializeValue(object value, StringBuilder builder)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is string)
            {
                SerializeString((string)value, builder);
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                IDictionary table = (IDictionary)value;
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in table)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    first = false;
                    SerializeString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), builder);
                    builder.Append(':');
                    if (!SerializeValue(entry.Value, builder))
                    {
                        return false;
                    }
                }
                builder.Append('}');
            }
            else if (value is IList)
            {
                builder.Append('[');
                bool first = true;
                foreach (object item in (IList)value)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    first = false;
                    if (!SerializeValue(item, builder))
                    {
                        return false;
                    }
                }
                builder.Append(']');
            }
            else if (value is double || value is float || value is decimal)
            {
                builder.Append(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is IConvertible && value.GetType().IsPrimitive)
            {
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                return false;
            }
            return true;
        }

        private static void SerializeString(string s, StringBuilder builder)
        {
            builder.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
