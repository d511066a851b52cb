/*
 * Exposes four YTrading helpers to the script engine. Each reads at most one float argument from
 * the args pointer, calls YTrading and wraps the resulting string, bool or float in an ATVar.
 */
using System;
using GarteNo.PlugIn;

namespace GarteNo.Utils.Wrappers
{
    /// <summary>
    /// Script entry points for YTrading. Exceptions return None.
    /// </summary>
    public static class YTradingWrapper
    {
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.Float, Description = "direction")]
        unsafe public static ATVar YTradingGetDirectionText(int argNum, ATVar* args)
        {
            try 
            { 
               // The float is passed on as it is, so 0.5 yields LONG and -0.1 yields SHORT, not
               // only whole-number directions.
               string retVal = YTrading.GetDirectionText(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }

        [ABMethod]
        unsafe public static ATVar YTradingNewBarTrigger(int argNum, ATVar* args)
        {
            try 
            { 
                // Each call stores the last bar's TimeNum. A second call within the same run
                // compares against the value just stored and returns false.
                bool retVal = YTrading.NewBarTrigger();
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }

        /// <summary>
        /// A missing argument arrives as -1e10, which IsChartUptodate turns into 15 seconds.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.OptionalFloat, Description = "gracePeriodSec", Default = YFloat.FLOAT_NULL)]
        unsafe public static ATVar YTradingIsChartUptodate(int argNum, ATVar* args)
        {
            try 
            { 
                bool retVal = YTrading.IsChartUptodate(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }

        [ABMethod]
        unsafe public static ATVar YTradingBarRemainingTime(int argNum, ATVar* args)
        {
            try 
            { 
                // A -1 from BarRemainingTime comes back as an ordinary number, not None. Only an
                // exception gives None.
                float retVal = YTrading.BarRemainingTime();
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }
    }
}
