/*
 * Stores a single string from the constructor; the property only reads it.
 */
using System;
namespace Annotations.Note
{ 
    internal class NoteAttribute : Attribute
    {
        private string note;
        public NoteAttribute(string e) : base() => note = e;
        public string Note => note;
    }
}
