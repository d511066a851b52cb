using GarteNo.PlugIn.Protected;

namespace GarteNo.PlugIn
{
	/// <summary>
	/// Base of classes whose instance methods are script functions. The plug-in creates one
	/// instance of each such class with its public parameterless constructor.
	/// </summary>
	public abstract class IndicatorBase
	{
		/// <summary>
		/// Writes a message to the host's log.
		/// </summary>
		public static void DotNetLog(string source, string category, string message)
		{
			PlugInHost.LogMessage(source, category, message);
		}
	}
}
