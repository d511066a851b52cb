namespace GarteNo.Data
{
	/// <summary>
	/// Type of the value an AmiVar holds.
	/// </summary>
	public enum AmiVarType
	{
		None = 0,
		Float = 1,
		Array = 2,
		String = 3
	}

	/// <summary>
	/// The host's base bar interval, in seconds.
	/// </summary>
	public enum Periodicity
	{
		Tick = 1,
		OneMinute = 60,
		EndOfDay = 86400
	}

	/// <summary>
	/// Why the host sends a notification.
	/// </summary>
	public enum Reason
	{
		DatabaseLoaded = 1,
		DatabaseUnloaded = 2,
		RightMouseClick = 8
	}

	/// <summary>
	/// Status of a data source, shown by the host as green (Ok), yellow (Wait) or red.
	/// </summary>
	public enum StatusCode
	{
		Ok = 0x00000000,
		Wait = 0x10000000,
		Error = 0x20000000,
		SevereError = 0x30000000
	}

	/// <summary>
	/// This: only the plug-in assemblies in the host's receiver list may get data.
	/// </summary>
	public enum WhichPlugInsCanAccessData
	{
		All = 0,
		This = 1
	}
}
