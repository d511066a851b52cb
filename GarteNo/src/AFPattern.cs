/*
 * Wraps host-side pattern and price-array functions so plug-in code can call them as typed static
 * methods. Each method passes a function name, held as a byte array, and its arguments, each
 * wrapped in ATVar, to ABHost.CallFunction, then turns the returned ATVar into an ATArray. Methods
 * that take an input array size the result from that array's length. Methods without one let the
 * call report the length through an out parameter. Overloads without the last argument pass a
 * fixed default, so both forms reach the same host function.
 */
namespace GarteNo
{
  using System.Diagnostics;

  using GarteNo.PlugIn;

  /// <summary>
  /// DebuggerStepThrough makes the debugger step over these thin wrappers instead of into them.
  /// </summary>
  [DebuggerStepThrough()]
  public static class AFPattern
  {
    /// <summary>
    /// The result length is taken from the input array, so the returned ATArray has as many
    /// elements as array.
    /// </summary>
    public static ATArray Fft(ATArray array, float period)
    {
      
      ATVar result = ABHost.CallFunction(FnFft, new ATVar(array), new ATVar(period));
      return result.GetArray(array.length);
    }
	
	/// <summary>
	/// Makes the same host call as the two-argument form with period fixed at 0, so Fft(a) sends
	/// the same arguments as Fft(a, 0f).
	/// </summary>
	public static ATArray Fft(ATArray array)
	{
      ATVar result = ABHost.CallFunction(FnFft, new ATVar(array), new ATVar(0.000000f));
      return result.GetArray(array.length);
    }

    /// <summary>
    /// There is no input array to size the result, so the out overload of CallFunction supplies the
    /// length that GetArray uses; GapUp, Inside and Outside work the same way.
    /// </summary>
    public static ATArray GapDown()
    {
      int length;
      ATVar result = ABHost.CallFunction(FnGapDown, out length);
      return result.GetArray(length);
    }

    public static ATArray GapUp()
    {
      int length;
      ATVar result = ABHost.CallFunction(FnGapUp, out length);
      return result.GetArray(length);
    }

    public static ATArray Inside()
    {
      int length;
      ATVar result = ABHost.CallFunction(FnInside, out length);
      return result.GetArray(length);
    }

    public static ATArray Outside()
    {
      int length;
      ATVar result = ABHost.CallFunction(FnOutside, out length);
      return result.GetArray(length);
    }

    public static ATArray Peak(ATArray array, float change, float nth)
    {
      
      ATVar result = ABHost.CallFunction(FnPeak, new ATVar(array), new ATVar(change), new ATVar(nth));
      return result.GetArray(array.length);
    }

	/// <summary>
	/// Passes nth as 1, so Peak(a, c) matches Peak(a, c, 1f); the short forms of PeakBars, Trough
	/// and TroughBars follow the same rule.
	/// </summary>
	public static ATArray Peak(ATArray array, float change)
    {
      
      ATVar result = ABHost.CallFunction(FnPeak, new ATVar(array), new ATVar(change), new ATVar(1.00000f));
      return result.GetArray(array.length);
    }
	
    public static ATArray PeakBars(ATArray array, float change, float nth)
    {
      
      ATVar result = ABHost.CallFunction(FnPeakBars, new ATVar(array), new ATVar(change), new ATVar(nth));
      return result.GetArray(array.length);
    }
	
	public static ATArray PeakBars(ATArray array, float change)
    {
      
      ATVar result = ABHost.CallFunction(FnPeakBars, new ATVar(array), new ATVar(change), new ATVar(1.00000f));
      return result.GetArray(array.length);
    }
	
    public static ATArray Trough(ATArray array, float change, float nth)
    {
      
      ATVar result = ABHost.CallFunction(FnTrough, new ATVar(array), new ATVar(change), new ATVar(nth));
      return result.GetArray(array.length);
    }
	
	public static ATArray Trough(ATArray array, float change)
    {
      
      ATVar result = ABHost.CallFunction(FnTrough, new ATVar(array), new ATVar(change), new ATVar(1.00000f));
      return result.GetArray(array.length);
    }

    public static ATArray TroughBars(ATArray array, float change, float nth)
    {
      
      ATVar result = ABHost.CallFunction(FnTroughBars, new ATVar(array), new ATVar(change), new ATVar(nth));
      return result.GetArray(array.length);
    }
	
	public static ATArray TroughBars(ATArray array, float change)
    {
      
      ATVar result = ABHost.CallFunction(FnTroughBars, new ATVar(array), new ATVar(change), new ATVar(1.00000f));
      return result.GetArray(array.length);
    }

    /// <summary>
    /// Zig has a single overload, and its result is sized from array.length like the other
    /// array-taking wrappers.
    /// </summary>
    public static ATArray Zig(ATArray array, float change)
    {
      
      ATVar result = ABHost.CallFunction(FnZig, new ATVar(array), new ATVar(change));
      return result.GetArray(array.length);
    }
	
    /// <summary>
    /// Each name is converted to a byte array once, when the class is initialised, and reused on
    /// every call rather than rebuilt each time.
    /// </summary>
    private static readonly byte[] FnFft = ABHost.StringToByteArray("FFT");
    private static readonly byte[] FnGapDown = ABHost.StringToByteArray("GAPDOWN");
    private static readonly byte[] FnGapUp = ABHost.StringToByteArray("GAPUP");
    private static readonly byte[] FnInside = ABHost.StringToByteArray("INSIDE");
    private static readonly byte[] FnOutside = ABHost.StringToByteArray("OUTSIDE");
    private static readonly byte[] FnPeak = ABHost.StringToByteArray("PEAK");
    private static readonly byte[] FnPeakBars = ABHost.StringToByteArray("PEAKBARS");
    private static readonly byte[] FnTrough = ABHost.StringToByteArray("TROUGH");
    private static readonly byte[] FnTroughBars = ABHost.StringToByteArray("TROUGHBARS");
    private static readonly byte[] FnZig = ABHost.StringToByteArray("ZIG");
  }
}
