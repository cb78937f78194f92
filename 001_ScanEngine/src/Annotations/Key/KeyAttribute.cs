/*
 * Custom attribute storing one string, given at construction, exposed read-only.
 */
using System;
namespace Annotations.Key
{ 
    internal class KeyAttribute : Attribute
    {
        private string key;
        public KeyAttribute(string e) : base() => key = e;
        public string Key => key;
    }
}
