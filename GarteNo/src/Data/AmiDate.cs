using System;
using System.Runtime.InteropServices;

namespace GarteNo.Data
{
    /// <summary>Represents instant of time in time series.</summary>
    /// <remarks>
    ///     This type has identical memory layout to unmanaged AmiDate as
    ///     well as methods of marshaling AmiDate between managed code
    ///     and native.
    /// </remarks>
    /// <seealso cref="AmiDate"/>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 8)]
    public struct AmiDate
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

        [CLSCompliant(false)]
        public const ulong FutureMask = 0x0000000000000001ul;

        /// <summary>End-of-day flag portion of the AmiDate bit-field.</summary>
        [CLSCompliant(false)]
        public const ulong EodMask = 0x000007FF00000000ul;

        /// <summary>Represents value to create AmiDate structure.</summary>
        [CLSCompliant(false)]
        public ulong Date;

        /// <summary>Gets or sets year of the instant.</summary>
        /// <value>Year of the instant.</value>
        public int Year
        {
            set
            {
                // Clear the old year bits first, so a smaller year does not keep stray bits from
                // the previous value.
                Date &= ~YearMask;
                // Bits above the 12-bit field are dropped after shifting, so a year over 4095
                // wraps without an error.
                Date |= (ulong)value << YearShift & YearMask;
            }
            get
            {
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
                // The month field is 4 bits wide, so values above 15 wrap.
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
                // The day field is 5 bits wide (0..31).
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
                // The hour field is 5 bits wide. The value 31 is part of the end-of-day pattern.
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
                // The minute field is 6 bits wide. The value 63 is part of the end-of-day pattern.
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
                // The second field is 6 bits wide (0..63).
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
                // The millisecond field is 10 bits wide, so 0..999 always fits.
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
                // The microsecond field is 10 bits wide and lies below the millisecond field.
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
                if (value)
                {
                    // Hour, minute and second are set to all ones, which is the pattern the getter
                    // tests.
                    Date |= HourMask | MinMask | SecMask;
                    // This clears the low 26 bits, that is the millisecond, microsecond and
                    // future-flag fields. So marking end-of-day also clears IsFuture.
                    Date &= ~0x0000000003FFFFFFul;
                }
                else
                {
                    // Clearing end-of-day leaves the instant at 00:00:00 of its day.
                    Date &= ~(HourMask | MinMask | SecMask);
                }
            }
            get
            {
                // Only the hour and minute fields are tested: hour 31 with minute 63 means
                // end-of-day.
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
        public AmiDate(DateTime dateTime)
        {
            // Date must be zeroed before the setters run, because they OR into the existing bits.
            Date   = 0;
            Year   = dateTime.Year;
            Month  = dateTime.Month;
            Day    = dateTime.Day;
            Hour   = dateTime.Hour;
            Minute = dateTime.Minute;
            Second = dateTime.Second;
            MilliSec = dateTime.Millisecond;
        }

        /// <summary>Creates new data representing Year, Month, Day values.</summary>
        /// <param name="year">Year value to represent by this structure.</param>
        /// <param name="month">Month value to represent by this structure.</param>
        /// <param name="day">Day value to represent by this structure.</param>
        public AmiDate(int year, int month, int day)
        {
            // Starting from zero makes this midnight, not end-of-day. It differs from the
            // ATDateTime three-argument constructor, which starts from EodMask.
            Date  = 0;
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
        public AmiDate(
            int year, int month, int day,
            int hour, int minute, int second
            )
        {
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
        /// <param name="amiDate">AmiDate value to convert.</param>
        /// <returns>.NET equivalent value.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Specified AmiDate cannot be represented by .NET System.DateTime.
        /// </exception>
        public static explicit operator DateTime(AmiDate amiDate)
        {
            try
            {
                // End-of-day values convert to midnight, because hour 31 and minute 63 are not
                // valid times.
                if (amiDate.IsEod)
                {
                    return new DateTime(
                        amiDate.Year,
                        amiDate.Month,
                        amiDate.Day,
                        0, 0, 0, 0,
                        DateTimeKind.Local
                        );
                }
                return new DateTime(
                    amiDate.Year,
                    amiDate.Month,
                    amiDate.Day,
                    amiDate.Hour,
                    amiDate.Minute,
                    amiDate.Second,
                    amiDate.MilliSec,
                    DateTimeKind.Local
                    );
            }
            catch (Exception exception)
            {
                // DateTime constructor failures are rethrown with every decoded field in the
                // message.
                throw new ArgumentOutOfRangeException(
                    "Invalid AmiDate value. "                +
                        "Y:"  + amiDate.Year     + ", "  +
                        "M:"  + amiDate.Month    + ", "  +
                        "D:"  + amiDate.Day      + ", "  +
                        "h:"  + amiDate.Hour     + ", "  +
                        "m:"  + amiDate.Minute   + ", "  +
                        "s:"  + amiDate.Second   + ", "  +
                        "ms:" + amiDate.MilliSec,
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
        public static explicit operator AmiDate(DateTime dateTime)
        {
            // Unlike the ATDateTime conversion, midnight is not marked end-of-day here, so a
            // 00:00:00.000 DateTime stays a timed instant.
            AmiDate date = new AmiDate {
                Year   = dateTime.Year,
                Month  = dateTime.Month,
                Day    = dateTime.Day,
                Hour   = dateTime.Hour,
                Minute = dateTime.Minute,
                Second = dateTime.Second,
                MilliSec = dateTime.Millisecond
            };
            return (date);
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
                // This goes through the DateTime conversion, so an invalid stored date throws
                // here.
                return (((DateTime)this).ToShortDateString() + " EOD");
            }
            // The short time format drops seconds and milliseconds.
            DateTime dateTime = (DateTime)this;
            return
                (
                    dateTime.ToShortDateString() + " " +
                    dateTime.ToShortTimeString()
                );
        }
    }
}
