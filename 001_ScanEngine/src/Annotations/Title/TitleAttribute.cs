/*
 * Attribute keeping one string passed at construction, with no setter to change it.
 */
using System;
namespace Annotations.Title
{ 
    internal class TitleAttribute : Attribute
    {
        private string title;
        public TitleAttribute(string e) : base() => title = e;
        public string Title => title;
    }
}
