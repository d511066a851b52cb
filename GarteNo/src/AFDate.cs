/*
 * Wraps date and time functions of the scripting host. Each public method sends a byte-encoded
 * function name and its arguments, wrapped as ATVar values, through ABHost.CallFunction, then
 * reads the reply as a float, string or ATArray. An array reply is sized either by the element
 * count the host reports through an out parameter or by the length of the first array argument.
 * Overloads differ only in argument types, enums and defaults, and all of them reach the same host
 * call. The Now overloads that take a format enum, and the parameterless Now, compute their values
 * from System.DateTime.Now instead of asking the host.
 */
using System;
using GarteNo.PlugIn;

namespace GarteNo
{
    /// <summary>
    /// Contains helper methods working on timestamps in GarteNo format.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static class AFDate
    {
        /// <summary>
        /// Each function name is encoded to bytes once, when the class is initialised, so every
        /// call reuses the same array instead of encoding the name again; each wrapper below
        /// follows this pattern.
        /// </summary>
        private static readonly byte[] FnBarIndex = ABHost.StringToByteArray("BARINDEX");
        public static ATArray BarIndex()
        {
            // The host reports the length of the array it produced through count, and GetArray
            // uses it to size the returned ATArray; every parameterless array method in this class
            // repeats this two-step pattern.
            int count;
            return ABHost.CallFunction(FnBarIndex, out count).GetArray(count);
        }
    
        private static readonly byte[] FnBeginValue = ABHost.StringToByteArray("BEGINVALUE");
        public static float BeginValue(ATArray array)
        {
            // The whole array goes to the host as one argument, and the host reduces it to a
            // single float.
            return ABHost.CallFunction(FnBeginValue, new ATVar(array) ).GetFloat();
        }
    
        private static readonly byte[] FnDate = ABHost.StringToByteArray("DATE");
        public static string Date()
        {
            // Takes no arguments, and the reply is read as a string rather than as a number.
            return ABHost.CallFunction(FnDate ).GetString();
        }
    
        private static readonly byte[] FnDateNum = ABHost.StringToByteArray("DATENUM");
        public static ATArray DateNum()
        {
            int count;
            return ABHost.CallFunction(FnDateNum, out count ).GetArray(count);
        }
    
        private static readonly byte[] FnDateTime = ABHost.StringToByteArray("DATETIME");
        public static ATArray DateTime()
        {
            int count;
            return ABHost.CallFunction(FnDateTime, out count ).GetArray(count);
        }

        private static readonly byte[] FnDateTimeConvert = ABHost.StringToByteArray("DATETIMECONVERT");
        public static float DateTimeConvert(DateTimeFormat format, float date, float time)
        {
            // The enum travels to the host as a float because every script argument is an ATVar
            // number.
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)format), new ATVar(date), new ATVar(time) ).GetFloat();
        }
        /// <summary>
        /// Array forms size the result from date.length, so the returned array has as many elements
        /// as the date argument, whatever the length of the time array.
        /// </summary>
        public static ATArray DateTimeConvert(DateTimeFormat format, ATArray date, ATArray time)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)format), new ATVar(date), new ATVar(time) ).GetArray(date.length);
        }

        /// <summary>
        /// In the single-value form, the combined dateTime fills the date slot and ATVar.Null fills
        /// the time slot, so the host always receives three arguments.
        /// </summary>
        public static float DateTimeConvert(DateTimeFormat format, float dateTime)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)format), new ATVar(dateTime), ATVar.Null ).GetFloat();
        }
        public static ATArray DateTimeConvert(DateTimeFormat format, ATArray dateTime)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)format), new ATVar(dateTime), ATVar.Null ).GetArray(dateTime.length);
        }

        /// <summary>
        /// The float-format overloads cast through int first, which drops any fraction, so a format
        /// of 2.7 is sent as 2.0; the enum overloads send the enum's value directly.
        /// </summary>
        public static float DateTimeConvert(float format, float date, float time)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)(int)format), new ATVar(date), new ATVar(time) ).GetFloat();
        }
        public static ATArray DateTimeConvert(float format, ATArray date, ATArray time)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)(int)format), new ATVar(date), new ATVar(time) ).GetArray(date.length);
        }

        public static float DateTimeConvert(float format, float dateTime)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)(int)format), new ATVar(dateTime), ATVar.Null ).GetFloat();
        }
        public static ATArray DateTimeConvert(float format, ATArray dateTime)
        {
            return ABHost.CallFunction(FnDateTimeConvert, new ATVar((float)(int)format), new ATVar(dateTime), ATVar.Null ).GetArray(dateTime.length);
        }

        private static readonly byte[] FnDay = ABHost.StringToByteArray("DAY");
        public static ATArray Day()
        {
            int count;
            return ABHost.CallFunction(FnDay, out count ).GetArray(count);
        }
    
        private static readonly byte[] FnDayOfWeek = ABHost.StringToByteArray("DAYOFWEEK");
        public static ATArray DayOfWeek()
        {
            int count;
            return ABHost.CallFunction(FnDayOfWeek, out count ).GetArray(count);
        }
    
        private static readonly byte[] FnDayOfYear = ABHost.StringToByteArray("DAYOFYEAR");
        public static ATArray DayOfYear()
        {
            int count;
            return ABHost.CallFunction(FnDayOfYear, out count ).GetArray(count);
        }
    
        private static readonly byte[] FnDaysSince1900 = ABHost.StringToByteArray("DAYSSINCE1900");
        public static ATArray DaysSince1900()
        {
            int count;
            return ABHost.CallFunction(FnDaysSince1900, out count ).GetArray(count);
        }

        private static readonly byte[] FnEndValue = ABHost.StringToByteArray("ENDVALUE");
        public static float EndValue(ATArray array)
        {
            return ABHost.CallFunction(FnEndValue, new ATVar(array) ).GetFloat();
        }

        private static readonly byte[] FnGetPlaybackDateTime = ABHost.StringToByteArray("GETPLAYBACKDATETIME");
        public static float GetPlaybackDateTime()
        {
            return ABHost.CallFunction(FnGetPlaybackDateTime ).GetFloat();
        }
        
        private static readonly byte[] FnHour = ABHost.StringToByteArray("HOUR");
        public static ATArray Hour()
        {
            int count;
            return ABHost.CallFunction(FnHour, out count ).GetArray(count);
        }
        
        private static readonly byte[] FnMinute = ABHost.StringToByteArray("MINUTE");
        public static ATArray Minute()
        {
            int count;
            return ABHost.CallFunction(FnMinute, out count ).GetArray(count);
        }
        
        private static readonly byte[] FnMonth = ABHost.StringToByteArray("MONTH");
        public static ATArray Month()
        {
            int count;
            return ABHost.CallFunction(FnMonth, out count ).GetArray(count);
        }

        private static readonly byte[] FnNow = ABHost.StringToByteArray("NOW");
        /// <summary>
        /// The value comes from the local clock without a host call in every case except DateTime;
        /// FnNow is used only by NowV. Every component is read from the single snapshot in now, so
        /// the date and time parts cannot come from different clock ticks.
        /// </summary>
        public static float Now(NowFormatNumber format )
        {
            System.DateTime now = System.DateTime.Now;
            switch( format ) // current DateTime - format as NowFormatNumber
            {
                case NowFormatNumber.DateNum : // Date part formatted as DateNum
                    // Encodes the date as (year-1900)*10000 + month*100 + day, so a year of 2000
                    // contributes 1000000. The largest value for years before 2100 stays below
                    // 2000000, well inside the 16,777,216 range in which a float holds integers
                    // exactly.
                    return ( ( now.Year - 1900) * 100 + now.Month) * 100 + now.Day ;

                case NowFormatNumber.TimeNum : // Time part formatted as TimeNum
                    // Packs the time as HHMMSS, so 14:05:09 gives (14*100+5)*100+9 = 140509.
                    return ( now.Hour * 100 + now.Minute) * 100 + now.Second ;

                case NowFormatNumber.DateTime :// DateTime
                    // Builds the same DateNum and TimeNum values as the two cases above and lets
                    // the host combine them, so this is the only case here that makes a host call.
                    return DateTimeConvert(
                                DateTimeFormat.DateNumAndTimeNumToDateTime,
                                ( ( now.Year - 1900) * 100 + now.Month) * 100 + now.Day,
                                ( now.Hour * 100 + now.Minute) * 100 + now.Second );

                case NowFormatNumber.Year : // Year part
                    return now.Year ;

                case NowFormatNumber.Month : // Month part
                    return now.Month ;

                case NowFormatNumber.Day : // Day of month
                    return now.Day ;

                case NowFormatNumber.DayOfWeek : // Day of week ( 1-7, 1=Sunday, 7=Saturday )
                    // System.DayOfWeek counts from Sunday as 0, so adding one gives the 1-based
                    // numbering.
                    return (int) now.DayOfWeek+1 ;

                case NowFormatNumber.DayOfYear : // Day of year ( 1-366 )
                    return now.DayOfYear ;

                default :
                    // Reached for any value that is not one of the listed members, such as a cast
                    // integer; the caller gets ATFloat.Null instead of an exception.
                    return ATFloat.Null ;
            }
        }
    
        public static string Now(NowFormatString format )
        {
            System.DateTime now = System.DateTime.Now;
            switch( format ) // current time - format as NowFormatString
            {
                case NowFormatString.DateTimeString : // date and time as string
                    // ToShortDateString and ToLongTimeString follow the current culture, so the
                    // text layout varies between machines; a single space joins the two parts.
                    return now.ToShortDateString()+" "+now.ToLongTimeString() ;

                case NowFormatString.DateString :  // date as string
                    return now.ToShortDateString() ;

                case NowFormatString.TimeString : // time as string
                    return now.ToLongTimeString() ;

                default :
                    // A format value that is not listed yields an empty string rather than an
                    // exception.
                    return "";
            }
        }

        /// <summary>
        /// Produces the same text as the DateTimeString case of the overload above.
        /// </summary>
        public static string Now()
        {
            System.DateTime now = System.DateTime.Now;
            return now.ToShortDateString()+" "+now.ToLongTimeString() ;
        }
    
        public static ATVar NowV(float format )
        {
            // Unlike the other Now overloads, this one asks the host. It truncates format to an
            // int and returns the raw ATVar, so the caller decides how to read it.
            return ABHost.CallFunction(FnNow, new ATVar((int)format) );
        }

        private static readonly byte[] FnSecond = ABHost.StringToByteArray("SECOND");
        public static ATArray Second()
        {
            int count;
            return ABHost.CallFunction(FnSecond, out count ).GetArray(count);
        }
    
        private static readonly byte[] FnTimeNum = ABHost.StringToByteArray("TIMENUM");
        public static ATArray TimeNum()
        {
            int count;
            return ABHost.CallFunction(FnTimeNum, out count ).GetArray(count);
        }
        
        private static readonly byte[] FnYear = ABHost.StringToByteArray("YEAR");
        public static ATArray Year()
        {
            int count;
            return ABHost.CallFunction(FnYear, out count ).GetArray(count);
        }

        private static readonly byte[] FnDateTimeToStr = ABHost.StringToByteArray("DATETIMETOSTR");
        /// <summary>
        /// The Obsolete attribute makes the compiler warn callers to use AFStr.DateTimeToStr; the
        /// body still calls the host directly.
        /// </summary>
        [Obsolete("Use AFStr.DateTimeToStr")]
        public static string DateTimeToStr(float dateTime )
        {
            return ABHost.CallFunction(FnDateTimeToStr, new ATVar(dateTime) ).GetString();
        }
    
        private static readonly byte[] FnStrToDateTime = ABHost.StringToByteArray("STRTODATETIME");
        [Obsolete("Use AFStr.StrToDateTime")]
        public static float StrToDateTime(string dateTime)
        {
            return ABHost.CallFunction(FnStrToDateTime, new ATVar(dateTime)).GetFloat();
        }

        private static readonly byte[] FnDateTimeAdd = ABHost.StringToByteArray("DATETIMEADD");
        /// <summary>
        /// Defaults the interval to DateTimeInterval.InDaily by delegating to the three-argument
        /// overload.
        /// </summary>
        public static float DateTimeAdd(float datetime, float amount )
        {
            return DateTimeAdd( datetime, amount, DateTimeInterval.InDaily );
        }
        public static float DateTimeAdd(float datetime, float amount, DateTimeInterval interval )
        {
            return ABHost.CallFunction(FnDateTimeAdd, new ATVar( datetime ), new ATVar( amount ), new ATVar( (float) interval ) ).GetFloat();
        }
        /// <summary>
        /// The float interval is passed unchanged, without the int truncation that the float-format
        /// DateTimeConvert overloads apply.
        /// </summary>
        public static float DateTimeAdd(float datetime, float amount, float interval )
        {
            return ABHost.CallFunction(FnDateTimeAdd, new ATVar( datetime ), new ATVar( amount ), new ATVar( interval ) ).GetFloat();
        }
        public static ATArray DateTimeAdd(ATArray datetime, float amount )
        {
            return DateTimeAdd( datetime, amount, DateTimeInterval.InDaily );
        }
        public static ATArray DateTimeAdd(ATArray datetime, float amount, DateTimeInterval interval )
        {
            // The result length follows the input datetime array.
            return ABHost.CallFunction(FnDateTimeAdd, new ATVar( datetime ), new ATVar( amount ), new ATVar( (float) interval ) ).GetArray(datetime.length);
        }
        public static ATArray DateTimeAdd(ATArray datetime, float amount, float interval )
        {
            return ABHost.CallFunction(FnDateTimeAdd, new ATVar( datetime ), new ATVar( amount ), new ATVar( interval ) ).GetArray(datetime.length);
        }

        private static readonly byte[] FnDateTimeDiff = ABHost.StringToByteArray("DATETIMEDIFF");
        public static float DateTimeDiff(float datetime1, float datetime2 )
        {
            return ABHost.CallFunction(FnDateTimeDiff, new ATVar( datetime1 ), new ATVar( datetime2 ) ).GetFloat();
        }
        public static ATArray DateTimeDiff(ATArray datetime1, ATArray datetime2 )
        {
            // When both arguments are arrays, datetime1.length sizes the result.
            return ABHost.CallFunction(FnDateTimeDiff, new ATVar( datetime1 ), new ATVar( datetime2 ) ).GetArray( datetime1.length );
        }
        public static ATArray DateTimeDiff(float datetime1, ATArray datetime2 )
        {
            // Here only the second argument is an array, and the reply is read with the
            // parameterless GetArray instead of a length taken from an argument.
            return ABHost.CallFunction(FnDateTimeDiff, new ATVar( datetime1 ), new ATVar( datetime2 ) ).GetArray();
        }
        public static ATArray DateTimeDiff(ATArray datetime1, float datetime2 )
        {
            return ABHost.CallFunction(FnDateTimeDiff, new ATVar( datetime1 ), new ATVar( datetime2 ) ).GetArray( datetime1.length );
        }

        private static readonly byte[] FnLookup = ABHost.StringToByteArray("LOOKUP");
        public static float Lookup(ATArray array, float datetime)
        {
            // The mode defaults to 1 when it is not given.
            return ABHost.CallFunction(FnLookup, new ATVar(array), new ATVar(datetime), new ATVar(1f)).GetFloat();
        }
        public static float Lookup(ATArray array, float datetime, LookupMode mode)
        {
            return ABHost.CallFunction(FnLookup, new ATVar(array), new ATVar(datetime), new ATVar((float)mode)).GetFloat();
        }
        public static float Lookup(ATArray array, float datetime, float mode)
        {
            return ABHost.CallFunction(FnLookup, new ATVar(array), new ATVar(datetime), new ATVar(mode)).GetFloat();
        }
    }

}
