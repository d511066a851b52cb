using GarteNo.PlugIn;

namespace GarteNo
{
	/// <summary>
	/// Wrappers of the host's string functions.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static class AFStr
	{
		/// <summary>
		/// The host's format function takes the format, the value and 18 unused slots.
		/// </summary>
		internal static readonly byte[] FnStrFormat = ABHost.StringToByteArray("STRFORMAT");
		internal const string DefaultFormat = "%g";

		private static readonly byte[] FnDateTimeToStr = ABHost.StringToByteArray("DATETIMETOSTR");
		public static string DateTimeToStr(float dateTime)
		{
			return ABHost.CallFunction(FnDateTimeToStr, new ATVar(dateTime)).GetString();
		}

		private static readonly byte[] FnStrToDateTime = ABHost.StringToByteArray("STRTODATETIME");
		public static float StrToDateTime(string dateTime)
		{
			return ABHost.CallFunction(FnStrToDateTime, new ATVar(dateTime)).GetFloat();
		}
	}
}
