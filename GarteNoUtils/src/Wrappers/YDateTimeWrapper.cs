/*
 * Exposes YDateTime conversions as host-callable functions: each reads its one argument from
 * args[0], converts it, and wraps the result in an ATVar, returning ATVar.None when any exception
 * is thrown; argNum is not read.
 */
using System;
using System.Text;
using GarteNo.PlugIn;

namespace GarteNo.Utils.Wrappers
{
    public static class YDateTimeWrapper
    {
        /// <summary>
        /// The argument is optional; when it is omitted, YFloat.FLOAT_NULL is what gets passed to
        /// TimeNumToSec.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.OptionalFloat, Default = YFloat.FLOAT_NULL)]
        unsafe public static ATVar YDTTimeNumToSec(int argNum, ATVar* args)
        {
            try 
            { 
                float retVal = YDateTime.TimeNumToSec(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch {}

            return ATVar.None;
        }

        /// <summary>
        /// Like YDTTimeNumToSec, an omitted argument arrives as YFloat.FLOAT_NULL and is converted
        /// as is.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.OptionalFloat, Default = YFloat.FLOAT_NULL)]
        unsafe public static ATVar YDTSecToTimeNum(int argNum, ATVar* args)
        {
            try 
            {
                float retVal = YDateTime.SecToTimeNum(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
         }

        /// <summary>
        /// A string that StrToDateNum rejects by throwing yields ATVar.None rather than an error in
        /// the host.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type= ABParameterType.String)]
        unsafe public static ATVar YDTStrToDateNum(int argNum, ATVar* args)
        {
            try 
            { 
                float retVal = YDateTime.StrToDateNum(args[0].GetString());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.String)]
        unsafe public static ATVar YDTStrToTimeNum(int argNum, ATVar* args)
        {
            try 
            { 
                float retVal = YDateTime.StrToTimeNum(args[0].GetString());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
      }

        /// <summary>
        /// Here the float is required, unlike the two optional-float conversions above.
        /// </summary>
        [ABMethod]
        [ABParameter(0, Type = ABParameterType.Float)]
        unsafe public static ATVar YDTDateNumToStr(int argNum, ATVar* args)
        {
            try 
            { 
                string retVal = YDateTime.DateNumToStr(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }

        [ABMethod]
        [ABParameter(0, Type = ABParameterType.Float)]
        unsafe public static ATVar YDTTimeNumToStr(int argNum, ATVar* args)
        {
            try 
            { 
                string retVal = YDateTime.TimeNumToStr(args[0].GetFloat());
                return new ATVar(retVal);
            }
            catch { }

            return ATVar.None;
        }
    }
}
