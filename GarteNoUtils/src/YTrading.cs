using System;
using GarteNo.Data;
using GarteNo.PlugIn;

namespace GarteNo.Utils
{
    /// <summary>
    /// Trading helpers that read the current chart's date and time arrays.
    /// </summary>
    public static class YTrading
    {
        #region Constants

        private const string NewBarTimeNum = "GarteNo.Utils.YTrading.NewBarTimeNum";

        #endregion
    
        #region Position Methods

        /// <summary>
        /// Any positive value counts as long and any negative one as short, not only +1 and -1.
        /// </summary>
        public static string GetDirectionText(float direction)
        {
            if (direction == 0) return "FLAT";
            if (direction > 0) return "LONG";

            return "SHORT";
        }

        #endregion

        #region New Bar & Uptodate Methods

        /// <summary>
        /// True when the last bar's TimeNum differs from the value stored on the previous run. The
        /// first run has nothing stored and returns false.
        /// </summary>
        public static bool NewBarTrigger()
        {
            bool result = false;
            
            ATVar prevLastTimeNum = AFMisc.StaticVarGet(YVar.ChartVarName(NewBarTimeNum, false));

            
            ATArray lastTimeNum = AFDate.TimeNum();

            // A non-float result means no value was stored yet.
            if (prevLastTimeNum.Type == ATVarType.Float)
                result = (lastTimeNum[lastTimeNum.Length-1] != prevLastTimeNum.Value.Float);

            // Remember the time of the last bar for the next scan
            YVar.ChartVarSet(NewBarTimeNum, lastTimeNum[lastTimeNum.Length - 1], false);

            return result;
        }

        /// <summary>
        /// The -1e10 sentinel is the script wrapper's default for a missing argument and maps to 15
        /// seconds.
        /// </summary>
        public static bool IsChartUptodate(float gracePeriodSec)
        {
            // NOTES: Checks to make sure that the date/time of the last bar is just the current bar (allowing for grace period)
            //
            //        gracePeriodSec   ->   Grace period at start of bar to allow to process prior bar

            if (gracePeriodSec == YFloat.FLOAT_NULL) gracePeriodSec = 15;
            
            
            float barIntervalSec = AFTimeFrame.Interval();
            if (barIntervalSec <= 0) return false;

            
            float barTimeSec = AFTools.LastValue(AFDate.TimeNum());
            float barEndDate = AFTools.LastValue(AFDate.DateNum());

            float nowSec = (float)DateTime.Now.TimeOfDay.TotalSeconds;
            float nowDate = AFDate.Now(NowFormatNumber.YYMD);

            // Within the grace period after midnight the chart is treated as up to date, so the
            // previous day's last bar is not flagged as stale.
            if (nowSec > gracePeriodSec)
            {
                // Example: a 60 s bar at 10:00:00 checked at 10:01:20 with a 15 s grace is 80 s
                // old, more than 75, so the chart is stale.
                if ((nowSec - YDateTime.TimeNumToSec(barTimeSec) > barIntervalSec + gracePeriodSec) || (barEndDate != nowDate)) return false;
            }

            return true;
        }

        #endregion
    
        #region Current Bar Time Methods

        /// <summary>
        /// Seconds left in the current bar, or -1 when the interval is not positive or the last bar
        /// is not from today.
        /// </summary>
        public static float BarRemainingTime()
        {
            // NOTES: given a Daily timeframe will probably be unreliabile 
            // but that is a risk "we" take remember "we" can always use BarRemainingSec
            // while designing our trading systems...

            float barIntervalSec = AFTimeFrame.Interval();

            if (barIntervalSec <= 0) return -1;

            float nowDateNum = AFDate.Now(NowFormatNumber.YYMD);
            float lastBarDateNum = AFTools.LastValue(AFDate.DateNum());

            if (nowDateNum != lastBarDateNum) return -1;
           
            // Its the same day so work out based on time difference..
            float nowSec = (float)DateTime.Now.TimeOfDay.TotalSeconds;
            float lastBarTimeSec = AFTools.LastValue(AFDate.TimeNum());

            // Example: a 300 s bar at 10:00:00 checked at 10:02:00 gives 300 - 36120 + 36000 =
            // 180. The result goes negative once the bar overruns.
            float barRemaining = barIntervalSec - nowSec + YDateTime.TimeNumToSec(lastBarTimeSec);

            return barRemaining;
        }
        #endregion
    }
}
