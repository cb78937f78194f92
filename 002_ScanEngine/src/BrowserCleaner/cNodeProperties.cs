namespace BrowserCleaner {
	public class cNodeProperties {
		private string _DisplayName;
		private int _TextWidth;

		public string DisplayName {
			get { return this._DisplayName; }
			set { this._DisplayName = value; }
		}

		public int TextWidth {
			get { return this._TextWidth; }
			set { this._TextWidth = value; }
		}

		/// <summary>
		/// DisplayName starts empty rather than null, while TextWidth stays zero until set.
		/// </summary>
		public cNodeProperties() {
			this._DisplayName = string.Empty;
		}
	}
}
