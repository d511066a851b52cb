/*
 * Forwards host calls to YTrace: each method reads its string and float arguments from args,
 * passes them to the matching YTrace call, swallows any exception and always returns ATVar.None,
 * so tracing never fails the caller; argNum is not read.
 */
using System;
using System.Text;
using GarteNo.PlugIn;

namespace GarteNo.Utils.Wrappers
{
    public static class YTraceWrapper
    {
        /// <summary>
        /// The level arrives as a float and is truncated to int before the cast to
        /// YTrace.TraceLevel, so 2.9 becomes level 2.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "level")]
        unsafe public static ATVar YTraceNI(int argNum, ATVar* args)
        {
            try
            {
                YTrace.TraceNI(args[0].GetString(),
                    (YTrace.TraceLevel)((int)args[1].GetFloat()));
            }
            catch { }

            return ATVar.None;
        }

        /// <summary>
        /// Unlike the others, its ABMethod attribute carries Name YTrace, which differs from the C#
        /// method name Trace.
        /// </summary>
        [ABMethod(Name="YTrace")]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "level")]
        unsafe public static ATVar Trace(int argNum, ATVar* args)
        {
            try
            {
                YTrace.Trace(args[0].GetString(),
                   (YTrace.TraceLevel)((int)args[1].GetFloat()));
            }
            catch { }

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        unsafe public static ATVar YTraceCall(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.TraceCall(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        unsafe public static ATVar YTraceCallBegin(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.TraceCallBegin(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        unsafe public static ATVar YTraceCallEnd(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.TraceCallEnd(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        /// <summary>
        /// The condition float goes through ATFloat.IsTrue before reaching TraceAssert, and the
        /// level is truncated to int like the other trace levels.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "condition")]
        [ABParameter(2, Type = ABParameterType.Float, Description = "level")]
        unsafe public static ATVar YTraceAssert(int argNum, ATVar* args)
        {
            try
            {
                YTrace.TraceAssert(args[0].GetString(),
                    ATFloat.IsTrue(args[1].GetFloat()),
                    (YTrace.TraceLevel)((int)args[2].GetFloat()));
            }
            catch { }

            return ATVar.None;
        }

        /// <summary>
        /// Passes the variable name only; any value lookup happens inside YTrace.TraceVar.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YTraceVar(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.TraceVar(args[0].GetString());
            }
            catch {}

           return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YTraceStaticVar(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.TraceStaticVar(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        unsafe public static ATVar YTracePrintInfo(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.PrintInfo(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        unsafe public static ATVar YTracePrintVersion(int argNum, ATVar* args)
        {
            try 
            {
                YTrace.PrintVersion(args[0].GetString());
            }
            catch {}

            return ATVar.None;
        }

        /// <summary>
        /// Parameter attributes are listed out of order, but the indices rule: args[1] is fontSize
        /// with default 20 and args[2] is fontColor, defaulting to Color.Red stored as a float,
        /// which is truncated to int and cast back to Color, so 3.7 becomes color 3.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String, Description = "message")]
        [ABParameter(2, Type = ABParameterType.OptionalFloat, Description = "fontColor", Default = (float)Color.Red)]
        [ABParameter(1, Type = ABParameterType.OptionalFloat, Description = "fontSize", Default = 20)]
        unsafe public static ATVar YTracePrintMessage(int argNum, ATVar* args)
        {
            try
            {
                YTrace.PrintMessage(args[0].GetString(),
                    args[1].GetFloat(),
                    (Color)((int)args[2].GetFloat()));
            }
            catch { }

            return ATVar.None;
        }
    }
}
