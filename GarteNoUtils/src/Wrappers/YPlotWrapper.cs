/*
 * Exposes YPlot ribbon functions to the script engine. Each method reads its arguments from the
 * args pointer at the slots its ABParameter attributes declare and forwards them to YPlot. No
 * state is kept between calls.
 */
using System;
using System.Text;
using GarteNo.PlugIn;
namespace GarteNo.Utils.Wrappers
{
    /// <summary>
    /// Script entry points for YPlot ribbons.
    /// </summary>
    public static class YPlotWrapper
    {
        /// <summary>
        /// Takes no arguments. On an exception it returns Null, while the two ribbon functions
        /// below return None.
        /// </summary>
        [ABMethod]
        unsafe public static ATVar YPlotRibbonBkColor(int argNum, ATVar* args)
        {
            try 
            { 
                // The Color enum goes out as its numeric value, so scripts can use it as a colour.
                float retVal = (int)YPlot.RibbonBkColor();
                return new ATVar(retVal);
            }
            catch {}

            return ATVar.Null;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.StaticArray, Description = "color")]
        [ABParameter(1, Type = ABParameterType.String, Description = "plotName")]
        unsafe public static ATVar YPlotColorRibbon(int argNum, ATVar* args)
        {
            try
            {
                // The colour array is the first argument and the plot name the second, the reverse
                // of YPlotBoolRibbon's array-then-name order only in meaning, not position.
                YPlot.ColorRibbon(args[0].GetArray(),
                    args[1].GetString());
            }
            catch { }

            return ATVar.None;

        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.StaticArray, Description = "boolArray")]
        [ABParameter(1, Type = ABParameterType.String, Description = "plotName")]
        [ABParameter(2, Type = ABParameterType.OptionalFloat, Description = "trueColor", Default = (float)Color.Red)]
        [ABParameter(3, Type = ABParameterType.OptionalFloat, Description = "falseColor", Default = YFloat.FLOAT_NULL)]
        unsafe public static ATVar YPlotBoolRibbon(int argNum, ATVar* args)
        {
            try
            {
                // Unlike YDebugBoolRibbon, both colours go on as plain floats, with no int or
                // Color cast. A missing falseColor arrives as -1e10 and is passed to
                // YPlot.BoolRibbon unchanged.
                YPlot.BoolRibbon(
                    args[0].GetArray(),
                    args[1].GetString(),
                    args[2].GetFloat(),
                    args[3].GetFloat());
             }
            catch { }

            return ATVar.None;
        }
 }
}
