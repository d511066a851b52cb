namespace App.Reporting
{
	/// <summary>
	/// Reporting hook of the program. It reports nothing yet; HardwareIdWriter and ILLicenseModule
	/// call it when they are constructed.
	/// </summary>
	internal static class Reporter
	{
		internal static void Placeholder()
		{
		}
	}
}
