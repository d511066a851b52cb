/*
 * Wraps one float in a value type that adds a Null sentinel (-1e10) beside NaN and infinity.
 * Arithmetic and comparison operators return Null when either side is Null. Comparisons return 1
 * or 0 as ATFloat rather than bool, and the operator true/false pair makes such results usable in
 * if and && expressions. Conversions to plain .NET types throw on Null or NaN, while nullable
 * conversions map them to null. Parameterless formatting goes through the host call, format-taking
 * overloads use .NET formatting, and static helpers convert packed decimal dates and times to and
 * from System.DateTime.
 */
using System;

namespace GarteNo
{
  /// <remarks>
  /// Unlike (COM) float ATFloat holds null and infinity values.
  /// Null is set to -1e10.
  /// </remarks>
  [System.Diagnostics.DebuggerStepThrough()]
  public struct ATFloat
  {
    /// <summary>
    /// Prefix for every InvalidCastException thrown below; each caller appends the target type
    /// name.
    /// </summary>
    private const string CastExceptionStr = "Null and NaN values cannot be converted to ";

    /// <summary>
    /// Public and mutable, so callers can read or overwrite the raw float, including the Null
    /// sentinel, without going through any check.
    /// </summary>
    public float Value;

    /// <summary>
    /// Sentinel compared with exact float equality everywhere, so only a value of exactly -1e10f
    /// counts as Null; a value that merely rounds near it does not.
    /// </summary>
    public const float Null = -1e10f;
    public const float NullValue = Null;
    public const float True = 1.0f;
    public const float False = 0.0f;
    /// <summary>
    /// Ok and Fail share the numbers of True and False, so status results and logical results can
    /// be tested the same way.
    /// </summary>
    public const float Ok = 1.0f;
    public const float Fail = 0.0f;

    #region Public constructor
    public ATFloat( float f )
    {
      Value = f;
    }
    #endregion

    #region Public functions
    public bool IsTrue()
    {
      // Null and NaN are excluded, so IsTrue and IsFalse can both be false for the same value;
      // -0.0 counts as false because it equals 0.0.
      return Value != 0.0 && Value != Null && ! float.IsNaN( Value );
    }

    public bool IsFalse()
    {
      return( Value == 0.0 );
    }

    public bool IsFinit()
    {
      // NaN is not infinite, so IsFinit returns true for NaN and for the Null sentinel.
      return ! float.IsInfinity( Value );
    }

    public bool IsInfinity()
    {
      return float.IsInfinity( Value );
    }

    public bool IsNaN()
    {
      return float.IsNaN( Value );
    }

    public bool IsNull()
    {
      // Treats NaN as Null, which the nullable conversions below also do.
      return Value == Null || float.IsNaN( Value );
    }
    #endregion

    #region object overrides
    public override string ToString()
    {
      ATVar atNum;
      // Sends the struct's DefaultFormat string and the value to the host's formatting function
      // and fills the remaining argument slots with ATVar.None. No Null check happens here, so the
      // sentinel is formatted as a number by the host.
      atNum = PlugIn.ABHost.CallFunction( AFStr.FnStrFormat, new ATVar( AFStr.DefaultFormat ), new ATVar( this.Value ), ATVar.None, ATVar.None,
                     ATVar.None, ATVar.None, ATVar.None, ATVar.None,
                     ATVar.None, ATVar.None, ATVar.None, ATVar.None,
                     ATVar.None, ATVar.None, ATVar.None, ATVar.None,
                     ATVar.None, ATVar.None, ATVar.None, ATVar.None );
      return atNum.GetString();
    }
    #endregion

    #region float-like functions
    public string ToString( string format )
    {
      // The sentinel is printed as the literal text Null; NaN and infinity fall through to float
      // formatting.
      if ( Value == Null )
        return "Null";
      return Value.ToString( format );
    }

    public string ToString( string format, System.IFormatProvider provider )
    {
      if ( Value == Null )
        return "Null";
      return Value.ToString( format, provider );
    }

    public string ToString( System.IFormatProvider provider )
    {
      if ( Value == Null )
        return "Null";
      return Value.ToString( provider );
    }
    #endregion

    #region Generated object overrides
    public override int GetHashCode()
    {
      // Both overrides defer to the default value-type behaviour, which compares and hashes the
      // single Value field. The == operator below does not call Equals.
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      return base.Equals(obj);
    }
    #endregion

    #region Static functions
    public static bool IsTrue( float f )
    {
      return( f != 0.0 && f != Null && ! float.IsNaN( f ) );
    }

    public static bool IsFalse( float f )
    {
      return( f == 0.0 );
    }

    public static bool IsFinit( float f )
    {
      return! float.IsInfinity( f );
    }

    public static bool IsInfinity( float f )
    {
      return float.IsInfinity( f );
    }

    public static bool IsNaN( float f )
    {
      return float.IsNaN( f );
    }

    public static bool IsNull( float f )
    {
      // Unlike the instance IsNull, this checks only the sentinel, so IsNull(float.NaN) returns
      // false.
      return f == Null;
    }

    public static string ToString( float f )
    {
      // Convert float to string ignoring any regional settings
      ATVar atNum;
      atNum = PlugIn.ABHost.CallFunction( AFStr.FnStrFormat, new ATVar( AFStr.DefaultFormat ), new ATVar( f ), ATVar.None, ATVar.None,
        ATVar.None, ATVar.None, ATVar.None, ATVar.None,
        ATVar.None, ATVar.None, ATVar.None, ATVar.None,
        ATVar.None, ATVar.None, ATVar.None, ATVar.None,
        ATVar.None, ATVar.None, ATVar.None, ATVar.None );
      return atNum.GetString();
    }

    public static string ToString( float f, string format )
    {
      if ( f == Null )
        return "Null";
      return f.ToString( format );
    }

    public static string ToString( float f, string format, System.IFormatProvider provider )
    {
      if ( f == Null )
        return "Null";
      return f.ToString( format, provider );
    }

    public static string ToString( float f, System.IFormatProvider provider )
    {
      if ( f == Null )
        return "Null";
      return f.ToString( provider );
    }

    // Converts AFL DateTime internal representation into standard System.DateTime
    public static System.DateTime ABDateTimeToDateTime( float dt )
    {
      float day = AFDate.DateTimeConvert( DateTimeFormat.DateTimeToDateNum, dt ); // conv to day
      float time = AFDate.DateTimeConvert( DateTimeFormat.DateTimeToTimeNum, dt ); // conv to time
      // Splits the host value into a date number and a time number, converts each one, then adds
      // the time span to midnight of that date.
      return ABDateNumToDateTime( day ).Add( ABTimeNumToTimeSpan( time ) );
    }

    // Converts AFL DateNum internal representation into standard System.DateTime
    public static System.DateTime ABDateNumToDateTime( float dn )
    {
      // Truncates any fraction before splitting digits. For dn = (Year-1900)*10000 + Month*100 +
      // Day, c drops the day digits, c/100 gives the year offset and c%100 the month. Out-of-range
      // months or days make the DateTime constructor throw.
      int d = (int) dn;
      int c = d/100;    // w/o last 2 digits
      return new System.DateTime( 1900 + c / 100, c % 100, d % 100 );
    }

    // Converts AFL TimeNum internal representation into standard System.TimeSpan
    public static System.TimeSpan ABTimeNumToTimeSpan( float tn )
    {
      // Same digit split for time: tn = 93015 gives d = 93015 and c = 930, so hours = 9, minutes =
      // 30 and seconds = 15. Milliseconds are lost.
      int d = (int) tn;
      int c = d/100;    // w/o last 2 digits
      return new System.TimeSpan( c/100, c % 100, d % 100 );
    }

    // Converts standard System.TimeSpan into AFL TimeNum internal representation
    public static float TimeSpanToABTimeNum( System.TimeSpan ts )
    {
      // Inverse of ABTimeNumToTimeSpan; ts.Hours ignores whole days, so spans of 24 hours or more
      // wrap.
      return( ts.Hours * 10000 + ts.Minutes * 100 + ts.Seconds );
    }

    // Converts standard DateTime to AFL TimeNum internal representation
    public static float DateTimeToABTimeNum( System.DateTime dt )
    {
      return( dt.Hour * 10000 + dt.Minute * 100 + dt.Second );
    }

    // Converts standard DateTime to AFL DateNum internal representation
    public static float DateTimeToABDateNum( System.DateTime dt )
    {
      // Fits exactly in a float, since values stay far below 2^24 for ordinary years.
      return( ( dt.Year - 1900 ) * 10000 + dt.Month * 100 + dt.Day  );
    }

    // Converts standard DateTime to AFL DateTime internal representation
    public static float DateTimeToABDateTime( System.DateTime dt )
    {
      float dateNum = DateTimeToABDateNum( dt );
      float timeNum = TimeSpanToABTimeNum( dt.TimeOfDay );
      // Builds the date and time parts separately and lets the host combine them; sub-second
      // precision is dropped by TimeSpanToABTimeNum.
      return AFDate.DateTimeConvert( DateTimeFormat.DateNumAndTimeNumToDateTime, dateNum, timeNum );
    }
    #endregion

    #region GarteNo AFL to/from .NET Conversion & overloads: ATFloat
    // Convertions
    // bool
    static public explicit operator ATFloat( bool b )
    {
      if ( b )
        return new ATFloat( True );
      return new ATFloat( False );
    }

    static public explicit operator bool( ATFloat f )
    {
      if ( f.Value == Null || float.IsNaN( f.Value ) )
        throw new System.InvalidCastException( CastExceptionStr + "bool." );
      // Any value other than exact 0, including infinity, becomes true.
      return( f.Value != False );
    }

    static public explicit operator ATFloat( System.Nullable<bool> b )
    {
      if ( ! b.HasValue )
        return new ATFloat( Null );
      // Round-trips through the bool conversion above, so a present value gives 1 or 0 and a
      // missing one gives the Null sentinel.
      return ((ATFloat) b.Value).Value == False ? new ATFloat( False ) : new ATFloat( True );
    }

    static public explicit operator System.Nullable<bool>( ATFloat f )
    {
      return ( f.Value == Null || float.IsNaN( f.Value ) ) ? null : new System.Nullable<bool>( f.Value != False );
    }

    // float
    static public implicit operator ATFloat( float f )
    {
      return new ATFloat( f );
    }

    static public implicit operator float( ATFloat f )
    {
      return f.Value;
    }

    static public implicit operator ATFloat( System.Nullable<float> f )
    {
      // NaN is folded into Null here, so a NaN never reaches Value through a nullable float.
      return ( ! f.HasValue || float.IsNaN( f.Value ) ) ? new ATFloat( ATFloat.Null ) : new ATFloat( (float) f.Value );
    }

    static public implicit operator System.Nullable<float>( ATFloat f )
    {
      return ( f.Value == Null || float.IsNaN( f.Value ) ) ? null : new System.Nullable<float>( f.Value );
    }

    // double
    static public explicit operator ATFloat( double d )
    {
      // Narrowing to float keeps a NaN and turns doubles beyond float range into infinity; a NaN
      // is stored as-is, not mapped to Null.
      return new ATFloat( (float) d );
    }

    static public explicit operator double( ATFloat f )
    {
      if ( f.Value == Null || float.IsNaN( f.Value ) )
        throw new System.InvalidCastException( CastExceptionStr + "double." );
      return f.Value;
    }

    static public explicit operator ATFloat( System.Nullable<double> d )
    {
      return ( ! d.HasValue || double.IsNaN( d.Value ) ) ? new ATFloat( ATFloat.Null ) : new ATFloat( (float) d.Value );
    }

    static public explicit operator System.Nullable<double>( ATFloat f )
    {
      return ( f.Value == Null || float.IsNaN( f.Value ) ) ? null : new System.Nullable<double>( f.Value );
    }

    // int
    static public explicit operator ATFloat( int i )
    {
      // Goes through the implicit int-to-float widening, which rounds integers above 2^24
      // (16,777,216) in magnitude.
      return new ATFloat( i );
    }

    static public explicit operator int( ATFloat f )
    {
      // float.IsNaN(f) uses the implicit ATFloat-to-float conversion.
      if ( f.Value == Null || float.IsNaN( f ) )
        throw new System.InvalidCastException( CastExceptionStr + "int." );
      return (int) f.Value;
    }

    static public explicit operator ATFloat( System.Nullable<int> i )
    {
      return ( ! i.HasValue ) ? new ATFloat( Null ) : new ATFloat( i.Value );
    }

    static public explicit operator System.Nullable<int>( ATFloat f )
    {
      return ( f.Value == Null || float.IsNaN( f.Value ) ) ? null : new System.Nullable<int>( (int) f.Value );
    }

    // long
    static public explicit operator ATFloat( long i )
    {
      // Long values lose more precision than int here, since float keeps only 24 significant bits.
      return new ATFloat( i );
    }

    static public explicit operator long( ATFloat f )
    {
      if ( f.Value == Null || float.IsNaN( f ) )
        throw new System.InvalidCastException( CastExceptionStr + "long." );
      return (long) f.Value;
    }

    static public explicit operator ATFloat( System.Nullable<long> i )
    {
      return ( ! i.HasValue ) ? new ATFloat( Null ) : new ATFloat( i.Value );
    }

    static public explicit operator System.Nullable<long>( ATFloat f )
    {
      return ( f.Value == Null || float.IsNaN( f ) ) ? null : new System.Nullable<long>( (long) f.Value );
    }

    // Operators
    // +
    static public ATFloat operator +( ATFloat a, ATFloat b )
    {
      // Only the sentinel is checked; NaN and infinity follow IEEE rules, so 1 / 0 yields infinity
      // rather than Null.
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value + b.Value );
    }

    // -
    static public ATFloat operator -( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value - b.Value );
    }

    // *
    static public ATFloat operator *( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value * b.Value );
    }

    // /
    static public ATFloat operator /( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value / b.Value );
    }

    // %
    static public ATFloat operator %( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value % b.Value );
    }

    // ==
    static public ATFloat operator ==( ATFloat a, ATFloat b )
    {
      // Returns an ATFloat of 1, 0 or Null instead of bool, so the result can feed further
      // arithmetic. Null == Null is Null, not true.
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value == b.Value ? ATFloat.True : ATFloat.False );
    }

    // !=
    static public ATFloat operator !=( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value != b.Value ? ATFloat.True : ATFloat.False );
    }

    // >
    static public ATFloat operator >( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value > b.Value ? ATFloat.True : ATFloat.False );
    }

    // >=
    static public ATFloat operator >=( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value >= b.Value ? ATFloat.True : ATFloat.False );
    }

    // <
    static public ATFloat operator <( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value < b.Value ? ATFloat.True : ATFloat.False );
    }

    // <=
    static public ATFloat operator <=( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null || b.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value <= b.Value ? ATFloat.True : ATFloat.False );
    }

    // Logicals
    // &
    static public ATFloat operator &( ATFloat a, ATFloat b )
    {
      // Only a Null left side yields Null. A Null right side is treated as false, so 1 & Null is
      // 0, while Null & 0 is Null.
      if ( a.Value == Null )
        return (ATFloat) ATFloat.Null;
      return (ATFloat) (float) ( a.Value != False && b.Value != False && b.Value != Null ? ATFloat.True : ATFloat.False );
    }

    // |
    static public ATFloat operator |( ATFloat a, ATFloat b )
    {
      if ( a.Value == Null )
        return (ATFloat) ATFloat.Null;
      // A non-zero left side wins even when the right side is Null, so 1 | Null is 1.
      return (ATFloat) (float) ( (a.Value != False) || (b.Value != False && b.Value != Null) ? ATFloat.True : ATFloat.False );
    }

    static public bool operator true( ATFloat f )
    {
      // With operator false, this decides how if and && treat a value. For Null both return false,
      // so in Null && x the & operator runs and returns Null, which an if then treats as not true.
      return f.Value != False && f.Value != Null && ! float.IsNaN( f.Value );
    }

    static public bool operator false( ATFloat f )
    {
      // Only an exact zero counts as false, so Null and NaN are neither true nor false.
      return f.Value == False;
    }
    #endregion
  }
}
