using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using GarteNo.PlugIn;
using GarteNo.PlugIn.Protected;

namespace GarteNo
{
    /// <summary>
    /// Represents instant of time in time series.
    /// <para>
    ///     Proper <see cref="Year"/>, <see cref="Month"/>,
    ///     <see cref="Day"/> values must be set prior to setting
    ///     <see cref="Hour"/>, <see cref="Minute"/>, <see cref="Second"/>,
    ///     <see cref="MilliSec"/>.
    /// </para>
    /// </summary>
    /// <remarks>
    ///     This type has identical memory layout to unmanaged ATDateTime as
    ///     well as methods of marshaling ATDateTime between managed code
    ///     and native.
    /// </remarks>
    /// <seealso cref="ATDateTime"/>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 8)]
    public struct ATDateTime
    {
        /// <summary>Year portion of the AmiDate bit-field.</summary>
        private const ulong YearMask  = 0xFFF0000000000000ul;
        /// <summary>Shift value for year.</summary>
        private const int   YearShift = 52;

        /// <summary>Month portion of the AmiDate bit-field.</summary>
        private const ulong MonthMask  = 0x000F000000000000ul;
        /// <summary>Shift value for month.</summary>
        private const int   MonthShift = 48;

        /// <summary>Day portion of the AmiDate bit-field.</summary>
        private const ulong DayMask  = 0x0000F80000000000ul;
        /// <summary>Shift value for day.</summary>
        private const int   DayShift = 43;

        /// <summary>Hour portion of the AmiDate bit-field.</summary>
        private const ulong HourMask  = 0x000007C000000000ul;
        /// <summary>Shift value for hour.</summary>
        private const int   HourShift = 38;

        /// <summary>Minute portion of the AmiDate bit-field.</summary>
        private const ulong MinMask  = 0x0000003F00000000ul;
        /// <summary>Shift value for minute.</summary>
        private const int   MinShift = 32;

        /// <summary>Second portion of the AmiDate bit-field.</summary>
        private const ulong SecMask  = 0x00000000FC000000ul;
        /// <summary>Shift value for second.</summary>
        private const int   SecShift = 26;

        /// <summary>Milli-second portion of the AmiDate bit-field.</summary>
        private const ulong MilSecMask  = 0x0000000003FF0000ul;
        /// <summary>Shift value for milli-second.</summary>
        private const int   MilSecShift = 16;

        /// <summary>Micro-second portion of the AmiDate bit-field.</summary>
        private const ulong MicSecMask  = 0x000000000000FFC0ul;
        /// <summary>Shift value for micro-second.</summary>
        private const int   MicSecShift = 6;

        /// <summary>Future flag portion of the AmiDate bit-field.</summary>
        private const ulong FutureMask = 0x0000000000000001ul;

        /// <summary>End-of-day flag portion of the AmiDate bit-field.</summary>
        private const ulong EodMask = 0x000007FF00000000ul;

        /// <summary>Represents value to create AmiDate structure.</summary>
        [CLSCompliant(false)]
        public ulong Date;

        /// <summary>Gets or sets year of the instant.</summary>
        /// <value>Year of the instant.</value>
        public int Year
        {
            set
            {
                // Clear the old year bits first, so that setting a smaller year does not leave
                // stray bits from the previous value OR'ed into the field.
                Date &= ~YearMask;
                // The value is masked after shifting, so any bits above the 12-bit year field are
                // dropped without an error. For example, 4097 is stored as 1.
                Date |= (ulong)value << YearShift & YearMask;
            }
            get
            {
                // The year sits in the top 12 bits, so the result is always in the range 0..4095
                // and never negative.
                return (int)((Date & YearMask) >> YearShift);
            }
        }

        /// <summary>Gets or sets month of the instant.</summary>
        /// <value>Month of the instant.</value>
        public int Month
        {
            set
            {
                Date &= ~MonthMask;
                // The month field is 4 bits wide, so values above 15 wrap. For example, 17 is
                // stored as 1.
                Date |= (ulong)value << MonthShift & MonthMask;
            }
            get
            {
                return (int)((Date & MonthMask) >> MonthShift);
            }
        }

        /// <summary>Gets or sets day of the instant.</summary>
        /// <value>Day of the instant.</value>
        public int Day
        {
            set
            {
                Date &= ~DayMask;
                // The day field is 5 bits wide (0..31), so a day of 32 is stored as 0 without an
                // error.
                Date |= (ulong)value << DayShift & DayMask;
            }
            get
            {
                return (int)((Date & DayMask) >> DayShift);
            }
        }

        /// <summary>Gets or sets hour of the instant.</summary>
        /// <value>Hour of the instant.</value>
        public int Hour
        {
            set
            {
                Date &= ~HourMask;
                // The hour field is 5 bits wide. The value 31 fills the field, which is also the
                // pattern IsEod tests for.
                Date |= (ulong)value << HourShift & HourMask;
            }
            get
            {
                return (int)((Date & HourMask) >> HourShift);
            }
        }

        /// <summary>Gets or sets minute of the instant.</summary>
        /// <value>Minute of the instant.</value>
        public int Minute
        {
            set
            {
                Date &= ~MinMask;
                // The minute field is 6 bits wide (0..63). A stored 63 is part of the end-of-day
                // pattern, not a real minute.
                Date |= (ulong)value << MinShift & MinMask;
            }
            get
            {
                return (int)((Date & MinMask) >> MinShift);
            }
        }

        /// <summary>Gets or sets second of the instant.</summary>
        /// <value>Second of the instant.</value>
        public int Second
        {
            set
            {
                Date &= ~SecMask;
                // The second field is 6 bits wide. A stored 63 is part of the end-of-day pattern.
                Date |= (ulong)value << SecShift & SecMask;
            }
            get
            {
                return (int)((Date & SecMask) >> SecShift);
            }
        }

        /// <summary>Gets or sets milli-second of the instant.</summary>
        /// <value>Milli-second of the instant.</value>
        public int MilliSec
        {
            set
            {
                Date &= ~MilSecMask;
                // The millisecond field is 10 bits wide (0..1023), so every valid millisecond
                // 0..999 fits.
                Date |= (ulong)value << MilSecShift & MilSecMask;
            }
            get
            {
                return (int)((Date & MilSecMask) >> MilSecShift);
            }
        }

        /// <summary>Gets or sets micro-second of the instant.</summary>
        /// <value>Micro-second of the instant.</value>
        public int MicroSec
        {
            set
            {
                Date &= ~MicSecMask;
                // The microsecond field is 10 bits wide and lies below the millisecond field. Bits
                // 1..5 between it and the future flag are used by no property.
                Date |= (ulong)value << MicSecShift & MicSecMask;
            }
            get
            {
                return (int)((Date & MicSecMask) >> MicSecShift);
            }
        }

        /// <summary>Gets or sets future flag of the instant.</summary>
        /// <value>True, if time series contains this value in the future.</value>
        /// <remarks>
        ///     Only last bar of the time series and only if enabled on the
        ///     time series uses this flag.
        /// </remarks>
        public bool IsFuture
        {
            set
            {
                // Only bit 0 changes, so the date and time fields keep their values.
                if (value) Date |= FutureMask; else Date &= ~FutureMask;
            }
            get
            {
                return (Date & FutureMask) == FutureMask;
            }
        }

        /// <summary>Gets or sets end-of-day flag of the instant.</summary>
        /// <value>
        ///     True, if time series contains end-of-day instant.
        /// </value>
        public bool IsEod
        {
            set
            {
                // Setting true fills the hour, minute and second fields with all ones (31, 63,
                // 63). Setting false does nothing, so the flag can only be cleared by writing real
                // time values.
                if (value) Date |= HourMask | MinMask | SecMask;
            }
            get
            {
                // EodMask covers only the hour and minute fields, so end-of-day is hour 31 with
                // minute 63. The second field is not tested.
                return (Date & EodMask) == EodMask;
            }
        }

        /// <remarks>
        ///     Hour, Minute ... Millisecond must be set after Year, Month, Day
        ///     are set!  This is because of way of reading values from the
        ///     structure.
        /// </remarks>
        /// <summary>
        ///     Creates data represented by .NET object System.DateTime.
        /// </summary>
        /// <param name="dateTime">.NET System.DateTime value.</param>
        public ATDateTime(DateTime dateTime)
        {
            // Date must be zeroed before any property setter runs, because a struct constructor
            // cannot call them on an unassigned field. Each setter also ORs into the existing
            // bits.
            Date   = 0;
            Year   = dateTime.Year;
            Month  = dateTime.Month;
            Day    = dateTime.Day;
            Hour   = dateTime.Hour;
            Minute = dateTime.Minute;
            Second = dateTime.Second;
            // The DateTime microsecond part is not carried, so MicroSec stays 0.
            MilliSec = dateTime.Millisecond;
        }

        /// <summary>Creates new data representing Year, Month, Day values.</summary>
        /// <param name="year">Year value to represent by this structure.</param>
        /// <param name="month">Month value to represent by this structure.</param>
        /// <param name="day">Day value to represent by this structure.</param>
        public ATDateTime(int year, int month, int day)
        {
            // Starting from EodMask makes a date-only value an end-of-day instant, so IsEod is
            // true and the conversion to DateTime gives midnight.
            Date  = EodMask;
            Year  = year;
            Month = month;
            Day   = day;
        }

        /// <summary>
        ///     Creates new data representing Year, Month, Day, Hour, Minute
        ///     and Second values.
        /// </summary>
        /// <param name="year">Year value to represent by this structure.</param>
        /// <param name="month">Month value to represent by this structure.</param>
        /// <param name="day">Day value to represent by this structure.</param>
        /// <param name="hour">Hour value to represent by this structure.</param>
        /// <param name="minute">Minute value to represent by this structure.</param>
        /// <param name="second">Second value to represent by this structure.</param>
        public ATDateTime(
            int year, int month, int day,
            int hour, int minute, int second
            )
        {
            // Starting from zero, not from EodMask, keeps this a timed instant, even at 00:00:00.
            Date   = 0;
            Year   = year;
            Month  = month;
            Day    = day;
            Hour   = hour;
            Minute = minute;
            Second = second;
        }

        /// <summary>
        ///     Creates .NET object System.DateTime representing the same
        ///     instant of time as AmiDate structure.
        /// </summary>
        /// <param name="atDateTime">AmiDate value to convert.</param>
        /// <returns>.NET equivalent value.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Specified AmiDate cannot be represented by .NET System.DateTime.
        /// </exception>
        public static explicit operator DateTime(ATDateTime atDateTime)
        {
            try
            {
                // The hour 31 / minute 63 pattern is not a valid time, so end-of-day instants
                // convert to midnight instead of reading the time fields.
                if (atDateTime.IsEod)
                {
                    return new DateTime(
                        atDateTime.Year,
                        atDateTime.Month,
                        atDateTime.Day,
                        0, 0, 0, 0,
                        DateTimeKind.Local
                        );
                }
                return new DateTime(
                    atDateTime.Year,
                    atDateTime.Month,
                    atDateTime.Day,
                    atDateTime.Hour,
                    atDateTime.Minute,
                    atDateTime.Second,
                    atDateTime.MilliSec,
                    DateTimeKind.Local
                    );
            }
            catch (Exception exception)
            {
                // Any failure from the DateTime constructor, such as month 0 or day 31 in a 30-day
                // month, is rethrown with the decoded fields so the bad value can be seen.
                throw new ArgumentOutOfRangeException(
                    "Invalid AmiDate value. "                +
                        "Y:"  + atDateTime.Year     + ", "  +
                        "M:"  + atDateTime.Month    + ", "  +
                        "D:"  + atDateTime.Day      + ", "  +
                        "h:"  + atDateTime.Hour     + ", "  +
                        "m:"  + atDateTime.Minute   + ", "  +
                        "s:"  + atDateTime.Second   + ", "  +
                        "ms:" + atDateTime.MilliSec,
                    exception
                    );
            }
        }

        /// <summary>
        ///     Creates AmiDate value representing the same instant of time
        ///     as .NET object DateTime.
        /// </summary>
        /// <param name="dateTime">
        ///     .NET DateTime value to convert.
        /// </param>
        /// <returns>AmiDate equivalent value.</returns>
        public static explicit operator ATDateTime(DateTime dateTime)
        {
            ATDateTime atDateTime = new ATDateTime {
                Year   = dateTime.Year,
                Month  = dateTime.Month,
                Day    = dateTime.Day,
                Hour   = dateTime.Hour,
                Minute = dateTime.Minute,
                Second = dateTime.Second,
                MilliSec = dateTime.Millisecond
            };
            // A DateTime at exact midnight is taken as a date-only bar and marked end-of-day. As a
            // result, a real 00:00:00.000 bar cannot round-trip through this conversion.
            if (dateTime.Hour == 0 && dateTime.Minute == 0 &&
                dateTime.Second == 0 && dateTime.Millisecond == 0)
            {
                atDateTime.IsEod = true;
            }

            return atDateTime;
        }

        /// <summary>
        ///     Converts this instant of time value to equivalent string.
        /// </summary>
        /// <returns>
        ///     String representing year-month-day (hour-minute-second) values
        ///     of the instant.
        /// </returns>
        public override string ToString()
        {
            if (IsEod)
            {
                // This goes through the DateTime conversion, so an invalid date throws here
                // instead of printing.
                return (((DateTime)this).ToShortDateString() + " EOD");
            }
            // The short time format drops seconds and milliseconds, so two instants in the same
            // minute print the same.
            DateTime dateTime = (DateTime)this;
            return
                (
                    dateTime.ToShortDateString() + " " +
                    dateTime.ToShortTimeString()
                );
        }
    }

    /// <summary>
    ///     Represents array of ATDateTime structures.
    ///     <para>
    ///         This class is marshaled between managed plug-in and unmanaged
    ///         GarteNo as <see cref="ATDateTime*"/>.
    ///     </para>
    /// </summary>
    [DebuggerDisplay("Array = {Array}, Length = {Length}")]
    [DebuggerStepThrough]
    [SuppressUnmanagedCodeSecurity]
    public sealed unsafe class ATDateTimeArray
    {
        /// <summary>Pointer to ATDateTime array.</summary>
        internal ATDateTime* array;

        /// <summary>Length of the ATDateTime array.</summary>
        internal int         length;

        /// <summary>
        ///     Creates ATDateTime array this instance will represent.
        /// </summary>
        /// <remarks>
        ///     This parameter-less constructor is just a helper call for
        ///     marshaler as it does not have a counterpart in unmanaged
        ///     version.
        /// </remarks>
        internal ATDateTimeArray()
        {
            // The host fills in both the pointer and the count. This wrapper never allocates or
            // frees the array, so the memory belongs to the host.
            ATDateTime* dateTimeArray;
            int length;
            DotNetHostInterop.GetDateTimeArray
                (
                &dateTimeArray,
                &length
                );
            this.length = length;
            array       = dateTimeArray;
        }

        /// <summary>Gets length of ATDateTime array.</summary>
        /// <value>
        /// Number of elements in ATDateTime array.
        /// </value>
        public int Length
        {
            get
            {
                return length;
            }
        }

        /// <summary>Gets pointer to unmanaged ATDateTime array.</summary>
        [CLSCompliant(false)]
        public ATDateTime* Array
        {
            get
            {
                return array;
            }
        }

        /// <summary>
        ///     Helper method to avoid conflict with operator == overloaded.
        /// </summary>
        /// <returns>Hash code of this instance.</returns>
        public override int GetHashCode()
        {
            // Reference identity only; two wrappers over the same host array are not equal.
            return base.GetHashCode();
        }

        /// <summary>
        ///     Helper method to avoid conflict with operator == overloaded.
        /// </summary>
        /// <remarks>
        ///     This function just calls Object.Equals().
        /// </remarks>
        /// <param name="o">Object to compare.</param>
        /// <returns>True if objects are equal; false otherwise.</returns>
        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        /// <summary>
        ///     Converts this value to equivalent string.
        /// </summary>
        /// <returns>
        ///     The string representation of the value of the current
        ///     instance.
        /// </returns>
        public override string ToString()
        {
            // The element shown is the one at the bar index selected on the host side, not a fixed
            // index.
            float selectedIndex = AFMisc.SelectedValue(AFDate.BarIndex());
            // A null selection, such as when no bar is selected, prints "Null" instead of
            // indexing.
            if (ATFloat.IsNull(selectedIndex))
            {
                return ("Null");
            }
            // The float index is truncated toward zero before use.
            int index = (int)(selectedIndex);

            return (this[index].ToString());
        }

        /// <summary>Indexer of the array.</summary>
        /// <value>
        ///     Value of the indexed cell.
        /// </value>
        /// <exception cref="System.IndexOutOfRangeException">
        ///     Invalid index range specified.  Valid values are [0, length-1] for
        ///     unmanaged array.
        /// </exception>
        public ATDateTime this[int index]
        {
            set
            {
                // The unsigned cast makes a negative index wrap to a large value, so one
                // comparison rejects both index < 0 and index >= length.
                if ((uint)index >= (uint)length)
                {
                    throw new IndexOutOfRangeException();
                }
                array[index] = value;
            }
            get
            {
                // The same single unsigned check as the setter: negative and too-large indexes
                // both fail here.
                if ((uint)index >= (uint)length)
                {
                    throw new IndexOutOfRangeException();
                }
                return array[index];
            }
        }
    }
}
