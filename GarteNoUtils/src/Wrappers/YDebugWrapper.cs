/*
 * Exposes YDebug checks and plots to the script engine. Each method declares its argument slots by
 * index, with types and defaults, in its ABParameter attributes. At call time it reads those slots
 * from the args pointer with GetFloat, GetString or GetArray and forwards them to YDebug. Level
 * arguments arrive as floats and are cast to int, which truncates toward zero, so 2.9 becomes
 * level 2. Nothing is kept between calls.
 */
using System;
using System.Text;
using GarteNo.PlugIn;

namespace GarteNo.Utils.Wrappers
{
    /// <summary>
    /// Script entry points for YDebug. Failures are caught and do not reach the script.
    /// </summary>
    public static class YDebugWrapper
    {
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.Float, Description = "level")]
        unsafe public static ATVar YDebugCheckLevel(int argNum, ATVar* args)
        {
            try
            {
                // The level is truncated before the check, so -1.5 checks level -1, and the bool
                // result goes back to the script as its value.
                bool retVal = YDebug.CheckLevel((int)args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch {}

            // Returns Null here, not None as in the other functions.
            return ATVar.Null;
        }

        /// <summary>
        /// Style, min, max and level are optional. A missing min or max arrives as the -1e10
        /// default and reaches YDebug.Plot unchanged. Style defaults to 1 and stays a float, while
        /// level defaults to 1 and is passed as an int.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.StaticArray, Description = "array to plot")]
        [ABParameter(1, Type = ABParameterType.String, Description = "plotName")]
        [ABParameter(2, Type = ABParameterType.ArrayOrFloat, Description = "color")]
        [ABParameter(3, Type = ABParameterType.OptionalFloat, Description = "style", Default = 1)]
        [ABParameter(4, Type = ABParameterType.OptionalFloat, Description = "min", Default = YFloat.FLOAT_NULL)]
        [ABParameter(5, Type = ABParameterType.OptionalFloat, Description = "max", Default = YFloat.FLOAT_NULL)]
        [ABParameter(6, Type = ABParameterType.OptionalFloat, Description = "level", Default = 1)]
        unsafe public static ATVar YDebugPlot(int argNum, ATVar* args)
        {
            try
            {
                // The colour may be one value or a per-bar array; each form calls its own Plot
                // overload.
                if (args[2].Type == ATVarType.Float)
                {
                    YDebug.Plot(args[0].GetArray(), 
                        args[1].GetString(), 
                        args[2].GetFloat(),
                        args[3].GetFloat(),
                        args[4].GetFloat(),
                        args[5].GetFloat(),
                        (int)args[6].GetFloat());
                }
                else
                {
                    YDebug.Plot(args[0].GetArray(),
                        args[1].GetString(), 
                        args[2].GetArray(),
                        args[3].GetFloat(),
                        args[4].GetFloat(),
                        args[5].GetFloat(),
                        (int)args[6].GetFloat());
                }
            }
            catch { }


            // None comes back both after a successful plot and after a caught exception, so the
            // script cannot tell the two apart.
            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.StaticArray, Description = "color")]
        [ABParameter(1, Type = ABParameterType.String, Description = "plotName")]
        [ABParameter(2, Type = ABParameterType.OptionalFloat, Description = "level", Default = 1)]
        unsafe public static ATVar YDebugColorRibbon(int argNum, ATVar* args)
        {
            try 
            { 
                // Here the colour array comes first and the plot name second, and a missing level
                // defaults to 1.
                YDebug.ColorRibbon(args[0].GetArray(), 
                    args[1].GetString(),
                    (int)args[2].GetFloat());
            }
            catch {}

            return ATVar.None;

        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.StaticArray, Description = "array")]
        [ABParameter(1, Type = ABParameterType.String, Description = "plotName")]
        [ABParameter(2, Type = ABParameterType.OptionalFloat, Description = "trueColor", Default = (float)Color.Red)]
        [ABParameter(3, Type = ABParameterType.OptionalFloat, Description = "level", Default = 1)]
        unsafe public static ATVar YDebugBoolRibbon(int argNum, ATVar* args)
        {
            try
            {
                // trueColor arrives as a float, defaulting to Red's numeric value, and is turned
                // back into a Color by way of int. A fractional value such as 4.6 therefore
                // selects enum value 4.
                YDebug.BoolRibbon(
                    args[0].GetArray(),
                    args[1].GetString(),
                    (Color)((int)args[2].GetFloat()),
                    (int)args[3].GetFloat());
            }
            catch {}

            return ATVar.None;
        }
    }
}
