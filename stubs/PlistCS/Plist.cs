// Stand-in for PlistCS.Plist, the property-list reader/writer that BrowserCleaner.cSafari uses for
// Safari's settings files: a thin adapter over the package plist-cil. Only the two calls made are
// here: readPlist reads an XML or binary ("bplist00") property list, writeBinary writes one in the
// binary form. Dictionaries come back as Dictionary<string, object> and arrays as List<object>
// (as cSafari casts them); other values as plist-cil's ToObject gives them (integers as int or
// long, reals as double, dates as DateTime, data as byte[]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        public static object readPlist(string path)
        {
            return FromPlist(PropertyListParser.Parse(path));
        }

        public static void writeBinary(object value, string path)
        {
            BinaryPropertyListWriter.Write(new FileInfo(path), ToPlist(value));
        }

        private static object FromPlist(NSObject value)
        {
            if (value is NSDictionary)
            {
                return ((NSDictionary)value).ToDictionary(entry => entry.Key, entry => FromPlist(entry.Value));
            }
            if (value is NSArray)
            {
                return ((NSArray)value).Select(FromPlist).ToList();
            }
            return value == null ? null : value.ToObject();
        }

        // plist-cil's NSObject.Wrap would write a list as a set: dictionaries and lists are
        // wrapped here, the values in them by NSObject.Wrap.
        private static NSObject ToPlist(object value)
        {
            if (value is IDictionary)
            {
                NSDictionary dict = new NSDictionary();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dict.Add(Convert.ToString(entry.Key), ToPlist(entry.Value));
                }
                return dict;
            }
            if (value is IList && !(value is byte[]))
            {
                return new NSArray(((IList)value).Cast<object>().Select(ToPlist).ToArray());
            }
            return NSObject.Wrap(value);
        }
    }
}
