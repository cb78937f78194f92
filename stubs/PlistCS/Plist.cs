// Stand-in for PlistCS.Plist, the property-list reader/writer that BrowserCleaner.cSafari uses for
// Safari's settings files. Only the two calls made are here: readPlist reads an XML or binary
// ("bplist00") property list, writeBinary writes one in the binary form. Dictionaries come back as
// Dictionary<string, object>, arrays as List<object>, integers as long, reals as double, dates as
// DateTime and data as byte[].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace PlistCS
{
    public static class Plist
    {
        private static readonly DateTime PlistEpoch = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static object readPlist(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            if (data.Length >= 8 && Encoding.ASCII.GetString(data, 0, 8) == "bplist00")
            {
                return new BinaryReaderState(data).ReadTop();
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            using (MemoryStream stream = new MemoryStream(data))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                doc.Load(XmlReader.Create(stream, settings));
            }
            XmlNode root = doc.DocumentElement;
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    return ReadXmlValue(node);
                }
            }
            return null;
        }

        public static void writeBinary(object value, string path)
        {
            File.WriteAllBytes(path, new BinaryWriterState().Write(value));
        }

        private static object ReadXmlValue(XmlNode node)
        {
            switch (node.Name)
            {
                case "dict":
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    string key = null;
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        if (child.Name == "key")
                        {
                            key = child.InnerText;
                        }
                        else if (key != null)
                        {
                            dict[key] = ReadXmlValue(child);
                            key = null;
                        }
                    }
                    return dict;
                case "array":
                    List<object> list = new List<object>();
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element)
                        {
                            list.Add(ReadXmlValue(child));
                        }
                    }
                    return list;
                case "string":
                    return node.InnerText;
                case "integer":
                    return long.Parse(node.InnerText, CultureInfo.InvariantCulture);
                case "real":
                    return double.Parse(node.InnerText, CultureInfo.InvariantCulture);
                case "true":
                    return true;
                case "false":
                    return false;
                case "date":
                    return DateTime.Parse(node.InnerText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                case "data":
                    return Convert.FromBase64String(node.InnerText.Trim());
            }
            return null;
        }

        private class BinaryReaderState
        {
            private readonly byte[] _data;
            private readonly int _offsetSize;
            private readonly int _refSize;
            private readonly long _topObject;
            private readonly long _offsetTable;

            public BinaryReaderState(byte[] data)
            {
                _data = data;
                int trailer = data.Length - 32;
                _offsetSize = data[trailer + 6];
                _refSize = data[trailer + 7];
                _topObject = (long)ReadUInt(trailer + 16, 8);
                _offsetTable = (long)ReadUInt(trailer + 24, 8);
            }

            public object ReadTop()
            {
                return ReadObject(_topObject);
            }

            private ulong ReadUInt(long position, int size)
            {
                ulong value = 0;
                for (int i = 0; i < size; i++)
                {
                    value = (value << 8) | _data[position + i];
                }
                return value;
            }

            private long ReadRef(long position)
            {
                return (long)ReadUInt(position, _refSize);
            }

            private object ReadObject(long index)
            {
                long position = (long)ReadUInt(_offsetTable + index * _offsetSize, _offsetSize);
                byte marker = _data[position];
                int type = marker >> 4;
                int info = marker & 0x0F;
                switch (type)
                {
                    case 0x0:
                        return info == 0x09 ? (object)true : info == 0x08 ? (object)false : null;
                    case 0x1:
                        return ReadInt(position + 1, 1 << info);
                    case 0x2:
                        return ReadReal(position + 1, 1 << info);
                    case 0x3:
                        return PlistEpoch.AddSeconds(ReadReal(position + 1, 8));
                }
                long start = position + 1;
                long count = info;
                if (info == 0x0F)
                {
                    int intSize = 1 << (_data[start] & 0x0F);
                    count = ReadInt(start + 1, intSize);
                    start += 1 + intSize;
                }
                switch (type)
                {
                    case 0x4:
                        byte[] bytes = new byte[count];
                        Array.Copy(_data, start, bytes, 0, count);
                        return bytes;
                    case 0x5:
                        return Encoding.ASCII.GetString(_data, (int)start, (int)count);
                    case 0x6:
                        return Encoding.BigEndianUnicode.GetString(_data, (int)start, (int)count * 2);
                    case 0x8:
                        return (long)ReadUInt(position + 1, info + 1);
                    case 0xA:
                        List<object> list = new List<object>();
                        for (long i = 0; i < count; i++)
                        {
                            list.Add(ReadObject(ReadRef(start + i * _refSize)));
                        }
                        return list;
                    case 0xD:
                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        for (long i = 0; i < count; i++)
                        {
                            string key = Convert.ToString(ReadObject(ReadRef(start + i * _refSize)));
                            dict[key] = ReadObject(ReadRef(start + (count + i) * _refSize));
                        }
                        return dict;
                }
                return null;
            }

            private long ReadInt(long position, int size)
            {
                return (long)ReadUInt(position, size);
            }

            private double ReadReal(long position, int size)
            {
                byte[] bytes = new byte[size];
                Array.Copy(_data, position, bytes, 0, size);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }
                return size == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
            }
        }

        private class BinaryWriterState
        {
            private readonly List<object> _objects = new List<object>();
            private int _refSize;

            public byte[] Write(object value)
            {
                Flatten(value);
                _refSize = _objects.Count < 256 ? 1 : _objects.Count < 65536 ? 2 : 4;
                MemoryStream body = new MemoryStream();
                body.Write(Encoding.ASCII.GetBytes("bplist00"), 0, 8);
                List<long> offsets = new List<long>();
                for (int index = 0; index < _objects.Count; index++)
                {
                    offsets.Add(body.Position);
                    WriteObject(body, _objects[index], index);
                }
                long offsetTable = body.Position;
                int offsetSize = offsetTable < 256 ? 1 : offsetTable < 65536 ? 2 : offsetTable < 4294967296L ? 4 : 8;
                foreach (long offset in offsets)
                {
                    WriteUInt(body, (ulong)offset, offsetSize);
                }
                body.Write(new byte[6], 0, 6);
                body.WriteByte((byte)offsetSize);
                body.WriteByte((byte)_refSize);
                WriteUInt(body, (ulong)_objects.Count, 8);
                WriteUInt(body, 0, 8);
                WriteUInt(body, (ulong)offsetTable, 8);
                return body.ToArray();
            }

            // Objects are numbered depth first: a dictionary is followed by its keys, then by its
            // values (each with everything under it); an array by its items.
            private void Flatten(object value)
            {
                _objects.Add(value);
                if (value is IDictionary)
                {
                    IDictionary dict = (IDictionary)value;
                    foreach (object key in dict.Keys)
                    {
                        _objects.Add(Convert.ToString(key, CultureInfo.InvariantCulture));
                    }
                    foreach (object key in dict.Keys)
                    {
                        Flatten(dict[key]);
                    }
                }
                else if (value is IList && !(value is byte[]))
                {
                    foreach (object item in (IList)value)
                    {
                        Flatten(item);
                    }
                }
            }

            private static int CountObjects(object value)
            {
                int count = 1;
                if (value is IDictionary)
                {
                    IDictionary dict = (IDictionary)value;
                    count += dict.Count;
                    foreach (object key in dict.Keys)
                    {
                        count += CountObjects(dict[key]);
                    }
                }
                else if (value is IList && !(value is byte[]))
                {
                    foreach (object item in (IList)value)
                    {
                        count += CountObjects(item);
                    }
                }
                return count;
            }

            private void WriteObject(Stream stream, object value, int index)
            {
                if (value is IDictionary)
                {
                    IDictionary dict = (IDictionary)value;
                    WriteMarker(stream, 0xD, dict.Count);
                    int keyRef = index + 1;
                    foreach (object key in dict.Keys)
                    {
                        WriteUInt(stream, (ulong)keyRef++, _refSize);
                    }
                    int valueRef = index + 1 + dict.Count;
                    foreach (object key in dict.Keys)
                    {
                        WriteUInt(stream, (ulong)valueRef, _refSize);
                        valueRef += CountObjects(dict[key]);
                    }
                }
                else if (value is IList && !(value is byte[]))
                {
                    IList list = (IList)value;
                    WriteMarker(stream, 0xA, list.Count);
                    int valueRef = index + 1;
                    foreach (object item in list)
                    {
                        WriteUInt(stream, (ulong)valueRef, _refSize);
                        valueRef += CountObjects(item);
                    }
                }
                else if (value == null)
                {
                    stream.WriteByte(0x00);
                }
                else if (value is bool)
                {
                    stream.WriteByte((bool)value ? (byte)0x09 : (byte)0x08);
                }
                else if (value is string)
                {
                    string s = (string)value;
                    bool ascii = true;
                    foreach (char c in s)
                    {
                        ascii &= c < 128;
                    }
                    byte[] bytes = ascii ? Encoding.ASCII.GetBytes(s) : Encoding.BigEndianUnicode.GetBytes(s);
                    WriteMarker(stream, ascii ? 0x5 : 0x6, s.Length);
                    stream.Write(bytes, 0, bytes.Length);
                }
                else if (value is byte[])
                {
                    byte[] bytes = (byte[])value;
                    WriteMarker(stream, 0x4, bytes.Length);
                    stream.Write(bytes, 0, bytes.Length);
                }
                else if (value is DateTime)
                {
                    stream.WriteByte(0x33);
                    WriteDouble(stream, (((DateTime)value).ToUniversalTime() - PlistEpoch).TotalSeconds);
                }
                else if (value is double || value is float || value is decimal)
                {
                    stream.WriteByte(0x23);
                    WriteDouble(stream, Convert.ToDouble(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    stream.WriteByte(0x13);
                    WriteUInt(stream, (ulong)Convert.ToInt64(value, CultureInfo.InvariantCulture), 8);
                }
            }

            private static void WriteMarker(Stream stream, int type, int count)
            {
                if (count < 15)
                {
                    stream.WriteByte((byte)((type << 4) | count));
                    return;
                }
                stream.WriteByte((byte)((type << 4) | 0x0F));
                stream.WriteByte(0x13);
                WriteUInt(stream, (ulong)count, 8);
            }

            private static void WriteDouble(Stream stream, double value)
            {
                byte[] bytes = BitConverter.GetBytes(value);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }
                stream.Write(bytes, 0, bytes.Length);
            }

            private static void WriteUInt(Stream stream, ulong value, int size)
            {
                for (int i = size - 1; i >= 0; i--)
                {
                    stream.WriteByte((byte)(value >> (i * 8)));
                }
            }
        }
    }
}
