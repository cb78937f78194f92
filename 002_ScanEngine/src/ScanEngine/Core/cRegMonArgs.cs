/*
 * Carries four strings about a registry change (key, old value, new value and an action label)
 * through plain properties that store values as given, with no checks.
 */
using System;

namespace ScanEngine.Core
{
    public class cRegMonArgs
    {
		private string _Rkey;
		public string RegistryKey
		{
			get { return this._Rkey; }
			set { this._Rkey = value; }
		}

		private string _Old;
		public string OldRegValue
		{
			get { return this._Old; }
			set { this._Old = value; }
		}

		private string _New;
		public string NewRegValue
		{
			get { return this._New; }
			set { this._New = value; }
		}

		private string _Edit;
		/// <summary>
		/// Action is backed by the _Edit field.
		/// </summary>
		public string Action
		{
			get { return this._Edit; }
			set { this._Edit = value; }
		}
	
    }
}
