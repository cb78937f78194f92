/*
 * Carries one shield event as a plain data object whose properties store values straight into
 * their fields without checks.
 */
namespace ScanEngine.Core
{
	public class cShieldEventItem
	{
		private int eventId;

		public int EventID
		{
			get
			{
				return eventId;
			}
			set
			{
				eventId = value;
			}
		}

		private string path;

		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		/// <summary>
		/// An int rather than a bool, so any integer is accepted as given.
		/// </summary>
		private int allowed;

		public int Allowed
		{
			get
			{
				return allowed;
			}
			set
			{
				allowed = value;
			}
		}

		private cEnums.eShieldType shieldType;

		public cEnums.eShieldType ShieldType
		{
			get
			{
				return shieldType;
			}
			set
			{
				shieldType = value;
			}
		}
	}

}
