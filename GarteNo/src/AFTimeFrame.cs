/*
 * Exposes host time-frame functions: reading the current interval, switching and restoring the
 * active time frame, setting a mode, moving arrays between intervals, and fetching a price field
 * at another interval. Each method wraps its arguments in ATVar and calls ABHost.CallFunction with
 * a byte-array function name. Where a value comes back, it unwraps the returned ATVar. Enum-typed
 * overloads cast the enum to float, and the string and StockField overloads both send a name
 * string, so every variant of a function reaches the host with the same argument shape. Shorter
 * overloads send fixed defaults in place of the omitted trailing arguments.
 */
namespace GarteNo
{
  using System.Diagnostics;

  using GarteNo.PlugIn;

  /// <summary>
  /// DebuggerStepThrough makes the debugger step over these wrappers rather than into them.
  /// </summary>
  [DebuggerStepThrough()]
  public static class AFTimeFrame
  {
    /// <summary>
    /// Always sends 1 as its single argument and reads the reply back as one float rather than an
    /// array.
    /// </summary>
    public static float Interval()
    {
      ATVar result = ABHost.CallFunction(FnInterval, new ATVar(1.00000f));
      return result.GetFloat();
    }

    /// <summary>
    /// The ATVar that the host returns is discarded, so this method and the other void wrappers
    /// give the caller nothing back.
    /// </summary>
    public static void TimeFrameSet (float interval)
    {
      ABHost.CallFunction(FnTimeFrameSet, new ATVar(interval));
    }
    /// <summary>
    /// The enum overload only casts to float, so TimeFrameSet(x) and TimeFrameSet((float)x) send
    /// identical arguments.
    /// </summary>
    public static void TimeFrameSet (TFInterval interval)
    {
      ABHost.CallFunction(FnTimeFrameSet, new ATVar((float) interval));
    }

    /// <summary>
    /// The parameterless form sends 0, which is the same as calling TimeFrameRestore(0f).
    /// </summary>
    public static void TimeFrameRestore ()
    {
      ABHost.CallFunction(FnTimeFrameRestore, new ATVar(0.00000f));
    }
    public static void TimeFrameRestore (float tradeprices)
    {
      ABHost.CallFunction(FnTimeFrameRestore, new ATVar(tradeprices));
    }

    /// <summary>
    /// Mode is sent as a float; the enum and float overloads differ only in that cast.
    /// </summary>
    public static void TimeFrameMode (TFMode mode)
    {
      ABHost.CallFunction(FnTimeFrameMode, new ATVar((float) mode));
    }
    public static void TimeFrameMode (float mode)
    {
      ABHost.CallFunction(FnTimeFrameMode, new ATVar(mode));
    }

    /// <summary>
    /// The result is sized from the input array's length, so the returned ATArray has as many
    /// elements as array.
    /// </summary>
    public static ATArray TimeFrameExpand (ATArray array, float interval, float mode)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar(interval), new ATVar(mode));
      return result.GetArray(array.length);
    }
    /// <summary>
    /// Each enum parameter is cast on its own, so any mix of enum and float overloads for interval
    /// and mode sends the same three floats.
    /// </summary>
    public static ATArray TimeFrameExpand (ATArray array, float interval, TFExpand mode)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar(interval), new ATVar((float) mode));
      return result.GetArray(array.length);
    }
    /// <summary>
    /// Omitting mode sends 0, so TimeFrameExpand(a, i) equals TimeFrameExpand(a, i, 0f); the
    /// two-argument TFInterval form does the same after casting interval.
    /// </summary>
    public static ATArray TimeFrameExpand (ATArray array, float interval)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar(interval), new ATVar(0.00000f));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameExpand (ATArray array, TFInterval interval, float mode)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar((float) interval), new ATVar(mode));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameExpand (ATArray array, TFInterval interval, TFExpand mode)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar((float) interval), new ATVar((float) mode));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameExpand (ATArray array, TFInterval interval)
    {
      
      ATVar result = ABHost.CallFunction(FnTimeFrameExpand, new ATVar(array), new ATVar((float) interval), new ATVar(0.00000f));
      return result.GetArray(array.length);
    }

    /// <summary>
    /// As with TimeFrameExpand, the output length comes from array.length, and the shorter
    /// overloads send 0 for the omitted mode.
    /// </summary>
    public static ATArray TimeFrameCompress (ATArray array, float interval, float mode)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar(interval), new ATVar(mode));
      return result.GetArray(array.length);
    }
    /// <summary>
    /// TFCompress is cast to float, so this sends the same arguments as the float-mode overload
    /// given that value.
    /// </summary>
    public static ATArray TimeFrameCompress (ATArray array, float interval, TFCompress mode)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar(interval), new ATVar((float) mode));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameCompress (ATArray array, float interval)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar(interval), new ATVar(0.00000f));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameCompress (ATArray array, TFInterval interval, float mode)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar((float) interval), new ATVar(mode));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameCompress (ATArray array, TFInterval interval, TFCompress mode)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar((float) interval), new ATVar((float) mode));
      return result.GetArray(array.length);
    }
    public static ATArray TimeFrameCompress (ATArray array, TFInterval interval)
    {
      ATVar result;
      
      result = ABHost.CallFunction(FnTimeFrameCompress, new ATVar(array), new ATVar((float) interval), new ATVar(0.00000f));
      return result.GetArray(array.length);
    }

    /// <summary>
    /// The StockField value is cast to int and used as an index into ABHost.fieldNames, so it must
    /// lie within that array's bounds. The name found there is what the host receives, which makes
    /// this call equivalent to the string overload given the same name. With no input array to size
    /// the result, the out length from CallFunction is passed to GetArray.
    /// </summary>
    public static ATArray TimeFrameGetPrice (StockField priceField, float interval, float shift, float mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar(interval), new ATVar(shift), new ATVar(mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (StockField priceField, float interval, float shift, TFExpand mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar(interval), new ATVar(shift), new ATVar((float) mode));
      return result.GetArray(length);
    }
    /// <summary>
    /// Omitting mode sends 1 here, unlike TimeFrameExpand and TimeFrameCompress, whose default mode
    /// is 0.
    /// </summary>
    public static ATArray TimeFrameGetPrice (StockField priceField, float interval, float shift)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar(interval), new ATVar(shift), new ATVar(1.00000f));
      return result.GetArray(length);
    }
    
	/// <summary>
	/// Omitting shift and mode sends 0 and 1, so TimeFrameGetPrice(f, i) equals
	/// TimeFrameGetPrice(f, i, 0f, 1f).
	/// </summary>
	public static ATArray TimeFrameGetPrice (StockField priceField, float interval)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar(interval), new ATVar(0.00000f), new ATVar(1.00000f));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (StockField priceField, TFInterval interval, float shift, float mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar((float) interval), new ATVar(shift), new ATVar(mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (StockField priceField, TFInterval interval, float shift, TFExpand mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar((float) interval), new ATVar(shift), new ATVar((float) mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (StockField priceField, TFInterval interval, float shift)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar((float) interval), new ATVar(shift), new ATVar(1.00000f));
      return result.GetArray(length);
    }
	
	/// <summary>
	/// TFInterval is cast to float before sending, and the same defaults apply: shift 0, mode 1.
	/// </summary>
	public static ATArray TimeFrameGetPrice (StockField priceField, TFInterval interval)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(ABHost.fieldNames[(int)priceField]), new ATVar((float) interval), new ATVar(0.00000f), new ATVar(1.00000f));
      return result.GetArray(length);
    }
    /// <summary>
    /// priceField is sent as given; this method does not check it against ABHost.fieldNames.
    /// </summary>
    public static ATArray TimeFrameGetPrice (string priceField, float interval, float shift, float mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar(interval), new ATVar(shift), new ATVar(mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (string priceField, float interval, float shift, TFExpand mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar(interval), new ATVar(shift), new ATVar((float) mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (string priceField, float interval, float shift)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar(interval), new ATVar(shift), new ATVar(1.00000f));
      return result.GetArray(length);
    }
    
	/// <summary>
	/// Uses the same defaults as the StockField form, shift 0 and mode 1, so both forms send
	/// identical arguments for the same field name.
	/// </summary>
	public static ATArray TimeFrameGetPrice (string priceField, float interval)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar(interval), new ATVar(0.00000f), new ATVar(1.00000f));
      return result.GetArray(length);
    }
    
	public static ATArray TimeFrameGetPrice (string priceField, TFInterval interval, float shift, float mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar((float) interval), new ATVar(shift), new ATVar(mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (string priceField, TFInterval interval, float shift, TFExpand mode)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar((float) interval), new ATVar(shift), new ATVar((float) mode));
      return result.GetArray(length);
    }
    public static ATArray TimeFrameGetPrice (string priceField, TFInterval interval, float shift)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar((float) interval), new ATVar(shift), new ATVar(1.00000f));
      return result.GetArray(length);
    }
	
	public static ATArray TimeFrameGetPrice (string priceField, TFInterval interval)
    {
      
      int length;
      
      ATVar result = ABHost.CallFunction(FnTimeFrameGetPrice, out length, new ATVar(priceField), new ATVar((float) interval), new ATVar(0.00000f), new ATVar(1.00000f));
      return result.GetArray(length);
    }

    /// <summary>
    /// Each name is converted once, at class initialisation, and the same byte array is reused for
    /// every call.
    /// </summary>
    private static readonly byte[] FnInterval = ABHost.StringToByteArray("INTERVAL");
    private static readonly byte[] FnTimeFrameSet = ABHost.StringToByteArray("TIMEFRAMESET");
    private static readonly byte[] FnTimeFrameRestore = ABHost.StringToByteArray("TIMEFRAMERESTORE");
    private static readonly byte[] FnTimeFrameMode = ABHost.StringToByteArray("TimeFrameMode");
    private static readonly byte[] FnTimeFrameExpand = ABHost.StringToByteArray("TIMEFRAMEEXPAND");
    private static readonly byte[] FnTimeFrameCompress = ABHost.StringToByteArray("TIMEFRAMECOMPRESS");
    private static readonly byte[] FnTimeFrameGetPrice = ABHost.StringToByteArray("TIMEFRAMEGETPRICE");
  }
}
