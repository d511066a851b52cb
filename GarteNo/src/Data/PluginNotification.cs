using System;
using GarteNo.PlugIn.Protected;

namespace GarteNo.Data
{
	/// <summary>
	/// The host's workspace record of the database that a notification is about.
	/// </summary>
	public struct Workspace
	{
	}

	/// <summary>
	/// A notification from the host (database loaded or unloaded, right mouse click).
	/// </summary>
	public unsafe struct PluginNotification
	{
		internal Reason reason;
		internal byte* databasePath;
		public IntPtr MainWnd;
		internal Workspace* workspace;

		public Reason Reason
		{
			get { return reason; }
		}

		public string DatabasePath
		{
			get { return PlugInHost.PtrToStringAnsi(databasePath); }
		}

		public Workspace Workspace
		{
			get { return workspace == null ? new Workspace() : *workspace; }
		}
	}
}
