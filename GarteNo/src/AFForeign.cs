/*
 * Wraps host functions that read another ticker's data or switch to it. Foreign and RelStrength
 * return an ATArray sized by the count the host reports, or null whenever the reply is not an
 * array, so callers must check for null. SetForeign passes back the host's float,
 * RestorePriceArrays returns nothing, and GetBaseIndex returns a string. The overloads only
 * translate bool, enum and omitted arguments into the floats the host expects, with fixup
 * defaulting to 1 and tradePrices to 0.
 */
using System;
using GarteNo.PlugIn;

namespace GarteNo
{

    /// <summary>
    /// Contains database access methods.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static class AFForeign
    {
        private static readonly byte[] FnForeign = ABHost.StringToByteArray("FOREIGN");
        /// <summary>
        /// When fixup is omitted it defaults to 1; the RelStrength and SetForeign overloads use the
        /// same default.
        /// </summary>
        public static ATArray Foreign(string ticker, string dataField)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(dataField), new ATVar(1f));
            // A reply that is not an array makes the method return null instead of reading it as
            // an array, so count is never used for a non-array result.
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        public static ATArray Foreign(string ticker, string dataField, float fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(dataField), new ATVar(fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        /// <summary>
        /// Makes the same call as the float overload, with the ForeignFixUp value converted to
        /// float.
        /// </summary>
        public static ATArray Foreign(string ticker, string dataField, ForeignFixUp fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(dataField), new ATVar((float)fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        /// <summary>
        /// The StockField overloads turn the enum into a field name by indexing ABHost.fieldNames
        /// with the enum's integer value, so the enum order has to stay aligned with that table.
        /// </summary>
        public static ATArray Foreign(string ticker, StockField dataField)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(ABHost.fieldNames[(int)dataField]), new ATVar(1f));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        public static ATArray Foreign(string ticker, StockField dataField, float fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(ABHost.fieldNames[(int)dataField]), new ATVar(fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        public static ATArray Foreign(string ticker, StockField dataField, ForeignFixUp fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnForeign, out count, new ATVar(ticker), new ATVar(ABHost.fieldNames[(int)dataField]), new ATVar((float)fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
    
        private static readonly byte[] FnGetBaseIndex = ABHost.StringToByteArray("GETBASEINDEX");
        public static string GetBaseIndex()
        {
            // Takes no arguments and returns the host's reply as a string.
            return ABHost.CallFunction(FnGetBaseIndex).GetString();
        }

        private static readonly byte[] FnRelStrength = ABHost.StringToByteArray("RELSTRENGTH");
        /// <summary>
        /// Follows the same null-on-non-array rule as Foreign.
        /// </summary>
        public static ATArray RelStrength(string ticker, float fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnRelStrength, out count, new ATVar(ticker), new ATVar(fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        public static ATArray RelStrength(string ticker, ForeignFixUp fixup)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnRelStrength, out count, new ATVar(ticker), new ATVar((float)fixup));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }
        /// <summary>
        /// Defaults fixup to 1, as Foreign does.
        /// </summary>
        public static ATArray RelStrength(string ticker)
        {
            int count;
            ATVar result = ABHost.CallFunction(FnRelStrength, out count, new ATVar(ticker), new ATVar(1f));
            if (result.Type != ATVarType.Array)
                return null;
            return result.GetArray(count);
        }

        private static readonly byte[] FnRestorePriceArrays = ABHost.StringToByteArray("RESTOREPRICEARRAYS");
        public static void RestorePriceArrays(float tradePrices)
        {
            ABHost.CallFunction(FnRestorePriceArrays, new ATVar(tradePrices));
        }
        /// <summary>
        /// true is sent as 1 and false as 0.
        /// </summary>
        public static void RestorePriceArrays(bool tradePrices)
        {
            ABHost.CallFunction(FnRestorePriceArrays, new ATVar(tradePrices ? 1f : 0f));
        }
        /// <summary>
        /// The parameterless form sends 0, the same as passing false.
        /// </summary>
        public static void RestorePriceArrays()
        {
            ABHost.CallFunction(FnRestorePriceArrays, new ATVar(0f));
        }
    
        private static readonly byte[] FnSetForeign = ABHost.StringToByteArray("SETFOREIGN");
        public static float SetForeign(string ticker, float fixup, float tradePrices )
        {
            return ABHost.CallFunction(FnSetForeign, new ATVar( ticker ), new ATVar( fixup ), new ATVar( tradePrices ) ).GetFloat();
        }
        /// <summary>
        /// Without tradePrices, the third argument is sent as 0.
        /// </summary>
        public static float SetForeign(string ticker, float fixup )
        {
            return ABHost.CallFunction(FnSetForeign, new ATVar( ticker ), new ATVar( fixup ), new ATVar( 0f ) ).GetFloat();
        }
        /// <summary>
        /// Both flags are mapped to 1 or 0 before the call.
        /// </summary>
        public static float SetForeign(string ticker, bool fixup, bool tradePrices )
        {
            return ABHost.CallFunction(FnSetForeign, new ATVar( ticker ), new ATVar( fixup ? 1f : 0f ), new ATVar( tradePrices ? 1f : 0f ) ).GetFloat();
        }
        public static float SetForeign(string ticker, bool fixup )
        {
            return ABHost.CallFunction(FnSetForeign, new ATVar( ticker ), new ATVar( fixup ? 1f : 0f ), new ATVar( 0f ) ).GetFloat();
        }
        /// <summary>
        /// With only the ticker given, fixup is sent as 1 and tradePrices as 0, matching the
        /// defaults of the other overloads.
        /// </summary>
        public static float SetForeign(string ticker )
        {
            return ABHost.CallFunction(FnSetForeign, new ATVar( ticker ), new ATVar( 1f ), new ATVar( 0f ) ).GetFloat();
        }
    }
}
