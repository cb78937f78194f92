/*
 * Holds the figures of one scan as a plain data object. Each property reads and writes its own
 * backing field with no checks or conversion, so null strings and negative counts are kept exactly
 * as assigned.
 */
namespace ScanEngine.Core
{
	public class cLastScanLogDetails
	{

		private string logPath;

		public string LogPath
		{
			get
			{
				return logPath;
			}
			set
			{
				logPath = value;
			}
		}

		private int foundItem;

		public int FoundItem
		{
			get
			{
				return foundItem;
			}
			set
			{
				foundItem = value;
			}
		}

		/// <summary>
		/// Kept as text, not as a date type, so no format is checked or parsed here.
		/// </summary>
		private string lastScanDate;

		public string LastScanDate
		{
			get
			{
				return lastScanDate;
			}
			set
			{
				lastScanDate = value;
			}
		}

		/// <summary>
		/// A bare int; no set of allowed values is enforced.
		/// </summary>
		private int lastScanState;

		public int LastScanState
		{
			get
			{
				return lastScanState;
			}
			set
			{
				lastScanState = value;
			}
		}

		private int totalFixedCount;

		public int TotalFixedCount
		{
			get
			{
				return totalFixedCount;
			}
			set
			{
				totalFixedCount = value;
			}
		}

		private int maxDamageLevel;

		public int MaxDamageLevel
		{
			get
			{
				return maxDamageLevel;
			}
			set
			{
				maxDamageLevel = value;
			}
		}

		private int dbVersion;

		public int DbVersion
		{
			get
			{
				return dbVersion;
			}
			set
			{
				dbVersion = value;
			}
		}

		/// <summary>
		/// Held apart from TotalFixedCount; nothing here keeps the two consistent.
		/// </summary>
		private int currentFixedCount;

		public int CurrentFixedCount
		{
			get
			{
				return currentFixedCount;
			}
			set
			{
				currentFixedCount = value;
			}
		}

		private int objectScanned;

		public int ObjectScanned
		{
			get
			{
				return objectScanned;
			}
			set
			{
				objectScanned = value;
			}
		}

		/// <summary>
		/// Plain text, like LastScanDate.
		/// </summary>
		private string timeElapsed;

		public string TimeElapsed
		{
			get
			{
				return timeElapsed;
			}
			set
			{
				timeElapsed = value;
			}
		}
	}

}
