using GarteNo.PlugIn;
using GarteNo.PlugIn.Protected;

namespace GarteNo
{
	/// <summary>
	/// A named variable of the running formula. Every Get and Set goes to the host, so an instance
	/// may live in a static field across formula runs.
	/// </summary>
	public sealed unsafe class ATAfl
	{
		private readonly string name;

		public ATAfl(string name)
		{
			this.name = name;
		}

		public ATVar GetATVar()
		{
			return ABHost.GetVariable(name);
		}

		/// <summary>
		/// The variable's number, or dflt when it holds none.
		/// </summary>
		public float GetFloat(float dflt)
		{
			ATVar value = GetATVar();
			return value.Type == ATVarType.Float ? value.Value.Float : dflt;
		}

		/// <summary>
		/// The variable's text, or dflt when it holds none.
		/// </summary>
		public string GetString(string dflt)
		{
			ATVar value = GetATVar();
			return value.Type == ATVarType.String ? value.GetString() : dflt;
		}

		public void Set(float value)
		{
			Set(new ATVar(value));
		}

		public void Set(string value)
		{
			Set(new ATVar(value));
		}

		private void Set(ATVar value)
		{
			fixed (byte* namePtr = ABHost.StringToByteArray(name))
				DotNetHostInterop.SetVariable(namePtr, value);
		}
	}
}
