/*
 * Attribute carrying one string set by its constructor, readable afterward but not changeable.
 */
using System;
namespace Annotations.Label
{ 
    internal class LabelAttribute : Attribute
    {
        private string label;
        public LabelAttribute(string e) : base() => label = e;
        public string Label => label;
    }
}
