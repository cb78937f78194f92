/*
 * Holds the constructor's string argument and returns it through a getter.
 */
using System;
namespace Annotations.Text
{
    internal class TextAttribute : Attribute
    {
        private string text;
        public TextAttribute(string e) : base() => text = e;
        public string Text => text;
    }
}
