/*
 * Wraps a COM object and reads named percentile values through late-bound IDispatch calls, caching
 * the GetValue dispatch id in a static field shared by every instance.
 */
using System;
using GarteNo.PlugIn;
using GarteNo.PlugIn.Protected;
using System.Windows.Forms;

namespace GarteNo
{
	public class MonteCarloSim
	{
		
		private MonteCarloSim()
		{
			
		}

		internal MonteCarloSim(object monteCarloSimObject)
		{
			
			monteCarloSim = (IDispatch) monteCarloSimObject;
			// -1 means unresolved, so only the first wrapped object looks the id up; later
			// instances reuse it.
			if ( dispIdGetValue == -1 ) 
				dispIdGetValue = ComInvoker.GetDispId( monteCarloSim, "GetValue" );
		}


		public float GetValue( string name, float percentile )
		{
			return System.Convert.ToSingle( ComInvoker.InvokeMethodById( monteCarloSim, dispIdGetValue, 
				new object[] { name, percentile } ) );
		}

		
		IDispatch monteCarloSim;
		static int dispIdGetValue = -1;
		
	}
}
