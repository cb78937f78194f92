/*
 * Custom attribute wrapping one constructor string behind a read-only property.
 */
using System;
namespace Annotations.Tag
{ 
    internal class TagAttribute : Attribute
    {
        private string tag;
        public TagAttribute(string e) : base() => tag = e;
        public string Tag => tag;
    }
}
