/*
 * Forwards statistical calls from plug-in code to the host by name. Each method wraps its
 * arguments in ATVar values and passes them, with a cached function name, to ABHost.CallFunction.
 * It then turns the returned ATVar back into an ATArray or a float. Array results take their
 * length from the first input array, except the random-array functions, which get the size from
 * the host through an out parameter. Apart from the name buffers, which are built once, the class
 * keeps no state.
 */
using System;
using GarteNo.PlugIn;

namespace GarteNo
{
	/// <summary>
	/// The debugger steps over these thin forwarding methods, so stepping from plug-in code goes
	/// straight to the caller's next line.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static class AFStat
	{

		/// <summary>
		/// Each host function name is converted once, when the type initializes, and the same
		/// buffer is reused on every call instead of being converted per call.
		/// </summary>
		static readonly byte[] FnCorrelation   = ABHost.StringToByteArray("CORRELATION");
		static readonly byte[] FnLinearReg     = ABHost.StringToByteArray("LINEARREG");
		static readonly byte[] FnLinRegIntercept  = ABHost.StringToByteArray("LINREGINTERCEPT");
		static readonly byte[] FnLinRegSlope   = ABHost.StringToByteArray("LINREGSLOPE");
		static readonly byte[] FnMedian        = ABHost.StringToByteArray("MEDIAN");
		static readonly byte[] FnMTRandomA     = ABHost.StringToByteArray("MTRANDOMA");
		static readonly byte[] FnMTRandom      = ABHost.StringToByteArray("MTRANDOM");
		static readonly byte[] FnPercentile    = ABHost.StringToByteArray("PERCENTILE");
		static readonly byte[] FnRandom        = ABHost.StringToByteArray("RANDOM");
		static readonly byte[] FnStdErr        = ABHost.StringToByteArray("STDERR");
		static readonly byte[] FnStDev         = ABHost.StringToByteArray("STDEV");
		static readonly byte[] FnTsf           = ABHost.StringToByteArray("TSF");

		/*!@doc AFStat
		 * <h1>GarteNo.AFStat class</h1>
		 * Type <b> <code>using GarteNo;</code> </b> to include these functions.
		 * <p>
		 * Each AFL function belonging to StatLib plugin may be accessed directly from Plug-In without
		 * need to implement wrapper function for each function.
		 * <br>
		 * Simply call:<br> 
		 * <blockquote>
		 * <b><i>return AFStat.AFLFunctionName( parameters );</i></b>
		 * </blockquote>
		 * to invoke one of StatLib function. All standard AFL function parameters are passed as they are
		 * to AFStat.<i>AFLFunctionName</i> method so you can refer to AFL documentation to see how to call
		 * it.
		*/

		public static ATArray Correlation( ATArray array1, ATArray array2, float period )
		{
			// Arguments go to the host in the order the function takes them. The result length
			// comes from array1 alone, so array2's length plays no part in sizing it.
			ATVar v = ABHost.CallFunction( FnCorrelation, new ATVar( array1 ), new ATVar( array2 ), new ATVar( period ) );
			return v.GetArray( array1.length );
				
		}

		public static ATArray LinearReg( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinearReg, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		/// <summary>
		/// This overload differs only in passing a per-bar ATArray period instead of a float, which
		/// selects a different ATVar constructor for the same host function.
		/// </summary>
		public static ATArray LinearReg( ATArray array, ATArray period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinearReg, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray LinRegIntercept( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinRegIntercept, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray LinRegIntercept( ATArray array, ATArray period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinRegIntercept, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray LinRegSlope( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinRegSlope, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray LinRegSlope( ATArray array, ATArray period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnLinRegSlope, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length);
		}

		public static ATArray Median( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnMedian, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray MTRandomA( float seed )
		{
			int arraySize;
			ATVar v;
			// No input array fixes the result length here, so CallFunction reports the size of the
			// returned array through arraySize, and that size is used to read the array back.
			v = ABHost.CallFunction( FnMTRandomA, out arraySize, new ATVar( seed ) );
			return v.GetArray( arraySize );
		}

		public static ATArray MTRandomA()
		{
			int arraySize;
			ATVar v;
			// When the caller gives no seed, ATFloat.Null is passed in the seed position.
			v = ABHost.CallFunction( FnMTRandomA, out arraySize, new ATVar( ATFloat.Null ) );
			return v.GetArray( arraySize );
		}

		public static float MTRandom(  float seed )
		{
			ATVar v = ABHost.CallFunction( FnMTRandom, new ATVar( seed ) );
			// The result is a single value read with GetFloat, not an array.
			return v.GetFloat();		
		}

		public static float MTRandom()
		{
			ATVar v = ABHost.CallFunction( FnMTRandom, new ATVar( ATFloat.Null ) );
			return v.GetFloat();		
		}

		public static ATArray Percentile( ATArray array, float period, float rank )
		{
			ATVar v;
			v = ABHost.CallFunction( FnPercentile, new ATVar( array ), new ATVar( period ), new ATVar( rank ) );
			return v.GetArray( array.length );
		}

		public static ATArray Percentile( ATArray array, float period )
		{
			ATVar v;
			// The rank defaults to 50, so Percentile(a, 20) makes the same host call as
			// Percentile(a, 20, 50).
			v = ABHost.CallFunction( FnPercentile, new ATVar( array ), new ATVar( period ), new ATVar( 50) );
			return v.GetArray( array.length );
		}

		public static ATArray Random( float seed )
		{
			int arraySize;
			ATVar v = ABHost.CallFunction( FnRandom, out arraySize, new ATVar( seed ) );
			return v.GetArray( arraySize );
		}

		public static ATArray Random()
		{
			int arraySize;
			// As with MTRandomA, the returned array's size comes from the host rather than from
			// any input.
			ATVar v = ABHost.CallFunction( FnRandom, out arraySize, new ATVar( ATFloat.Null ) );
			return v.GetArray( arraySize );
		}

		public static ATArray StdErr( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnStdErr, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray StdErr( ATArray array, ATArray period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnStdErr, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray StDev( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnStDev, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray Tsf( ATArray array, float period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnTsf, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

		public static ATArray Tsf( ATArray array, ATArray period )
		{
			ATVar v;
			v = ABHost.CallFunction( FnTsf, new ATVar( array ), new ATVar( period ) );
			return v.GetArray( array.length );
		}

	}
}
