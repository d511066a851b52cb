using GarteNo.PlugIn;

namespace GarteNo
{
    /// <summary>
    /// This class is generated and contains static methods for all built-in 
    /// functions returning values of type: array 
    /// It is auto-generated, do not modify it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static class AFInd
    {
        /// <summary>
        /// Each function name is converted to bytes once, when the type is first used, and reused
        /// on every call. The name must match the host's built-in function name exactly, so
        /// renaming a method here must not change these strings.
        /// </summary>
        private static readonly byte[] FnAccDist = ABHost.StringToByteArray("ACCDIST");
        private static readonly byte[] FnAdx = ABHost.StringToByteArray("ADX");
        private static readonly byte[] FnAtr = ABHost.StringToByteArray("ATR");
        private static readonly byte[] FnBBandBot = ABHost.StringToByteArray("BBandBot");
        private static readonly byte[] FnBBandTop = ABHost.StringToByteArray("BBandTop");
        private static readonly byte[] FnCci = ABHost.StringToByteArray("Cci");
        private static readonly byte[] FnCciA = ABHost.StringToByteArray("CciA");
        private static readonly byte[] FnChaikin = ABHost.StringToByteArray("Chaikin");
        private static readonly byte[] FnMacd = ABHost.StringToByteArray("Macd");
        private static readonly byte[] FnMdi = ABHost.StringToByteArray("Mdi");
        private static readonly byte[] FnMfi = ABHost.StringToByteArray("Mfi");
        private static readonly byte[] FnNvi = ABHost.StringToByteArray("Nvi");
        private static readonly byte[] FnObv = ABHost.StringToByteArray("Obv");
        private static readonly byte[] FnOscp = ABHost.StringToByteArray("Oscp");
        private static readonly byte[] FnPdi = ABHost.StringToByteArray("Pdi");
        private static readonly byte[] FnPvi = ABHost.StringToByteArray("Pvi");
        private static readonly byte[] FnOscv = ABHost.StringToByteArray("Oscv");
        private static readonly byte[] FnRmi = ABHost.StringToByteArray("Rmi");
        private static readonly byte[] FnRoc = ABHost.StringToByteArray("Roc");
        private static readonly byte[] FnRsiA = ABHost.StringToByteArray("RsiA");
        private static readonly byte[] FnRsi = ABHost.StringToByteArray("Rsi");
        private static readonly byte[] FnRwi = ABHost.StringToByteArray("Rwi");
        private static readonly byte[] FnRwiHi = ABHost.StringToByteArray("RwiHi");
        private static readonly byte[] FnRwiLo = ABHost.StringToByteArray("RwiLo");
        private static readonly byte[] FnSar = ABHost.StringToByteArray("Sar");
        private static readonly byte[] FnSignal = ABHost.StringToByteArray("Signal");
        private static readonly byte[] FnStochD = ABHost.StringToByteArray("StochD");
        private static readonly byte[] FnStochK = ABHost.StringToByteArray("StochK");
        private static readonly byte[] FnTrix = ABHost.StringToByteArray("Trix");
        private static readonly byte[] FnUltimate = ABHost.StringToByteArray("Ultimate");
        private static readonly byte[] FnPercentRank = ABHost.StringToByteArray("PERCENTRANK");

        /// <summary>
        /// ACCDIST
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray AccDist()
        {
            // Functions that take no input array let the host report the result length through the
            // out parameter. That length is passed straight to GetArray, so the result size is
            // whatever the host reports, not a value fixed here.
            var retval = ABHost.CallFunction(FnAccDist, out var arrayLength); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// ADX
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Adx()
        {
            // Adx defaults to a period of 14. Cci, Mdi, Mfi, Pdi and Rsi use the same default.
            var retval = ABHost.CallFunction(FnAdx, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// ADX
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Adx(float period)
        {
            var retval = ABHost.CallFunction(FnAdx, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// ATR
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Atr(float period)
        {
            // Atr has no parameterless overload, so a period must always be supplied.
            var retval = ABHost.CallFunction(FnAtr, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// BBandBot
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandBot(ATArray array)
        {
            // Functions that take an input array size their result from that array's length, not
            // from a host-reported length. The returned array therefore always has exactly as many
            // bars as the array passed in. Every overload below that takes an ATArray follows this
            // rule.
            var retval = ABHost.CallFunction(FnBBandBot, new ATVar(array), new ATVar(15f), new ATVar(2f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// BBandBot
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandBot(ATArray array, float period)
        {
            var retval = ABHost.CallFunction(FnBBandBot, new ATVar(array), new ATVar(period), new ATVar(2f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// BBandBot
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="width">Parameter width of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandBot(ATArray array, float period, float width)
        {
            var retval = ABHost.CallFunction(FnBBandBot, new ATVar(array), new ATVar(period), new ATVar(width)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// BBandTop
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandTop(ATArray array)
        {
            // BBandTop sends the array, then a period of 15 and a width of 2 when they are
            // omitted. BBandBot uses the same defaults, so a matching top and bottom pair comes
            // from calls with the same arguments.
            var retval = ABHost.CallFunction(FnBBandTop, new ATVar(array), new ATVar(15f), new ATVar(2f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// BBandTop
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandTop(ATArray array, float period)
        {
            var retval = ABHost.CallFunction(FnBBandTop, new ATVar(array), new ATVar(period), new ATVar(2f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// BBandTop
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="width">Parameter width of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray BBandTop(ATArray array, float period, float width)
        {
            var retval = ABHost.CallFunction(FnBBandTop, new ATVar(array), new ATVar(period), new ATVar(width)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// Cci
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Cci()
        {
            // Cci works on data the host already holds and sends only a period, 14 by default. Its
            // result length is the host-reported one.
            var retval = ABHost.CallFunction(FnCci, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Cci
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Cci(float period)
        {
            var retval = ABHost.CallFunction(FnCci, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// CciA
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <returns>ATArray.</returns>
        public static ATArray CciA(ATArray array)
        {
            // CciA takes its input array from the caller and uses a default period of 14. Its
            // result length follows the input array, not the current bar count.
            var retval = ABHost.CallFunction(FnCciA, new ATVar(array), new ATVar(14f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// CciA
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray CciA(ATArray array, float period)
        {
            var retval = ABHost.CallFunction(FnCciA, new ATVar(array), new ATVar(period)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// Chaikin
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Chaikin()
        {
            // Chaikin sends fast and then slow, with defaults 9 and 14. Chaikin(5) sends 5, 14.
            var retval = ABHost.CallFunction(FnChaikin, out var arrayLength, new ATVar(9f), new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Chaikin
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Chaikin(float fast)
        {
            var retval = ABHost.CallFunction(FnChaikin, out var arrayLength, new ATVar(fast), new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Chaikin
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Chaikin(float fast, float slow)
        {
            var retval = ABHost.CallFunction(FnChaikin, out var arrayLength, new ATVar(fast), new ATVar(slow)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Macd
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Macd()
        {
            // Macd uses the same fast and slow defaults as Signal, 12 and 26. A Macd and a Signal
            // called with matching arguments therefore use the same two periods.
            var retval = ABHost.CallFunction(FnMacd, out var arrayLength, new ATVar(12f), new ATVar(26f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Macd
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Macd(float fast)
        {
            var retval = ABHost.CallFunction(FnMacd, out var arrayLength, new ATVar(fast), new ATVar(26f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Macd
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Macd(float fast, float slow)
        {
            var retval = ABHost.CallFunction(FnMacd, out var arrayLength, new ATVar(fast), new ATVar(slow)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// MDI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Mdi()
        {
            var retval = ABHost.CallFunction(FnMdi, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// MDI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Mdi(float period)
        {
            var retval = ABHost.CallFunction(FnMdi, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// MFI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Mfi()
        {
            var retval = ABHost.CallFunction(FnMfi, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// MFI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Mfi(float period)
        {
            var retval = ABHost.CallFunction(FnMfi, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// NVI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Nvi()
        {
            // Nvi sends no arguments. Only the function name and the host-reported length are
            // involved. AccDist, Obv and Pvi work the same way.
            var retval = ABHost.CallFunction(FnNvi, out var arrayLength); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// OBV
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Obv()
        {
            var retval = ABHost.CallFunction(FnObv, out var arrayLength); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// OSCP
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Oscp(float fast, float slow)
        {
            // Oscp has no defaults; both fast and slow must be supplied. Oscv follows the same
            // rule.
            var retval = ABHost.CallFunction(FnOscp, out var arrayLength, new ATVar(fast), new ATVar(slow)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// OSCV
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Oscv(float fast, float slow)
        {
            var retval = ABHost.CallFunction(FnOscv, out var arrayLength, new ATVar(fast), new ATVar(slow)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// PDI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Pdi()
        {
            var retval = ABHost.CallFunction(FnPdi, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// PDI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Pdi(float period)
        {
            var retval = ABHost.CallFunction(FnPdi, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// PVI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Pvi()
        {
            var retval = ABHost.CallFunction(FnPvi, out var arrayLength); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RMI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Rmi()
        {
            // Rmi sends period and then momentum, with defaults 20 and 5. Rmi(10) sends 10, 5.
            var retval = ABHost.CallFunction(FnRmi, out var arrayLength, new ATVar(20f), new ATVar(5f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RMI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Rmi(float period)
        {
            var retval = ABHost.CallFunction(FnRmi, out var arrayLength, new ATVar(period), new ATVar(5f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RMI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="momentum">Parameter momentum of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Rmi(float period, float momentum)
        {
            var retval = ABHost.CallFunction(FnRmi, out var arrayLength, new ATVar(period), new ATVar(momentum)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// ROC
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="absMode">Parameter absMode of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Roc(ATArray array, float period, float absMode)
        {
            // The arguments go to the host by position, in the order array, period, absMode.
            // Swapping two values changes their meaning without any compile-time error, because
            // all three numeric arguments are floats.
            var retval = ABHost.CallFunction(FnRoc, new ATVar(array), new ATVar(period), new ATVar(absMode)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// ROC
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Roc(ATArray array, float period)
        {
            // absMode defaults to 0 when the caller omits it. This overload therefore gives the
            // same result as Roc(array, period, 0).
            var retval = ABHost.CallFunction(FnRoc, new ATVar(array), new ATVar(period), new ATVar(0f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// ROC
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <returns>ATArray.</returns>
        public static ATArray Roc(ATArray array)
        {
            // Both defaults are filled in here: a period of 12 and an absMode of 0. So Roc(array)
            // equals Roc(array, 12, 0).
            var retval = ABHost.CallFunction(FnRoc, new ATVar(array), new ATVar(12f), new ATVar(0f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// RSI
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Rsi()
        {
            var retval = ABHost.CallFunction(FnRsi, out var arrayLength, new ATVar(14f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RSI
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Rsi(float period)
        {
            var retval = ABHost.CallFunction(FnRsi, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RSIa
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <returns>ATArray.</returns>
        public static ATArray RsiA(ATArray array)
        {
            // RsiA uses a default period of 14, the same as Rsi. Unlike Rsi, its result is sized
            // to the passed array.
            var retval = ABHost.CallFunction(FnRsiA, new ATVar(array), new ATVar(14f)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// RSIa
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray RsiA(ATArray array, float period)
        {
            var retval = ABHost.CallFunction(FnRsiA, new ATVar(array), new ATVar(period)); 
            return retval.GetArray(array.length);
        }

        /// <summary>
        /// RWI
        /// </summary>
        /// <param name="minPeriod">Parameter minPeriod of type: value</param>
        /// <param name="maxPeriod">Parameter maxPeriod of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Rwi(float minPeriod, float maxPeriod)
        {
            // Rwi, RwiHi and RwiLo always send minPeriod and then maxPeriod, and none of them has
            // defaults.
            var retval = ABHost.CallFunction(FnRwi, out var arrayLength, new ATVar(minPeriod), new ATVar(maxPeriod)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RWIHI
        /// </summary>
        /// <param name="minPeriod">Parameter minPeriod of type: value</param>
        /// <param name="maxPeriod">Parameter maxPeriod of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray RwiHi(float minPeriod, float maxPeriod)
        {
            var retval = ABHost.CallFunction(FnRwiHi, out var arrayLength, new ATVar(minPeriod), new ATVar(maxPeriod)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// RWILO
        /// </summary>
        /// <param name="minPeriod">Parameter minPeriod of type: value</param>
        /// <param name="maxPeriod">Parameter maxPeriod of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray RwiLo(float minPeriod, float maxPeriod)
        {
            var retval = ABHost.CallFunction(FnRwiLo, out var arrayLength, new ATVar(minPeriod), new ATVar(maxPeriod)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// SAR
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Sar()
        {
            // Sar always sends two values, acceleration and then maxLevel, with defaults 0.02 and
            // 0.2. Both are fractional values, unlike the whole-number periods used elsewhere in
            // this class.
            var retval = ABHost.CallFunction(FnSar, out var arrayLength, new ATVar(0.02f), new ATVar(0.2f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// SAR
        /// </summary>
        /// <param name="acceleration">Parameter acceleration of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Sar(float acceleration)
        {
            var retval = ABHost.CallFunction(FnSar, out var arrayLength, new ATVar(acceleration), new ATVar(0.2f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// SAR
        /// </summary>
        /// <param name="acceleration">Parameter acceleration of type: value</param>
        /// <param name="maxLevel">Parameter maxLevel of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Sar(float acceleration, float maxLevel)
        {
            var retval = ABHost.CallFunction(FnSar, out var arrayLength, new ATVar(acceleration), new ATVar(maxLevel)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Signal
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Signal()
        {
            // Signal always sends three values in the order fast, slow, signal. Each shorter
            // overload fills the trailing arguments with 12, 26 and 9 as needed. For example,
            // Signal(10) sends 10, 26, 9.
            var retval = ABHost.CallFunction(FnSignal, out var arrayLength, new ATVar(12f), new ATVar(26f), new ATVar(9f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Signal
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Signal(float fast)
        {
            var retval = ABHost.CallFunction(FnSignal, out var arrayLength, new ATVar(fast), new ATVar(26f), new ATVar(9f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Signal
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Signal(float fast, float slow)
        {
            var retval = ABHost.CallFunction(FnSignal, out var arrayLength, new ATVar(fast), new ATVar(slow), new ATVar(9f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Signal
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <param name="signal">Parameter signal of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Signal(float fast, float slow, float signal)
        {
            var retval = ABHost.CallFunction(FnSignal, out var arrayLength, new ATVar(fast), new ATVar(slow), new ATVar(signal)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochD
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray StochD()
        {
            // StochD always sends three values in the order period, kSmooth, dSmooth. The defaults
            // are 14, 3 and 3, so StochD(10, 5) sends 10, 5, 3.
            var retval = ABHost.CallFunction(FnStochD, out var arrayLength, new ATVar(14f), new ATVar(3f), new ATVar(3f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochD
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray StochD(float period)
        {
            var retval = ABHost.CallFunction(FnStochD, out var arrayLength, new ATVar(period), new ATVar(3f), new ATVar(3f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochD
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="kSmooth">Parameter kSmooth of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray StochD(float period, float kSmooth)
        {
            var retval = ABHost.CallFunction(FnStochD, out var arrayLength, new ATVar(period), new ATVar(kSmooth), new ATVar(3f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochD
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="kSmooth">Parameter kSmooth of type: value</param>
        /// <param name="dSmooth">Parameter dSmooth of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray StochD(float period, float kSmooth, float dSmooth)
        {
            var retval = ABHost.CallFunction(FnStochD, out var arrayLength, new ATVar(period), new ATVar(kSmooth), new ATVar(dSmooth)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochK
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray StochK()
        {
            // StochK sends only period and kSmooth, with defaults 14 and 3. Its kSmooth default
            // matches StochD's, so StochK() and StochD() use the same period and smoothing.
            var retval = ABHost.CallFunction(FnStochK, out var arrayLength, new ATVar(14f), new ATVar(3f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochK
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray StochK(float period)
        {
            var retval = ABHost.CallFunction(FnStochK, out var arrayLength, new ATVar(period), new ATVar(3f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// StochK
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <param name="kSmooth">Parameter kSmooth of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray StochK(float period, float kSmooth)
        {
            var retval = ABHost.CallFunction(FnStochK, out var arrayLength, new ATVar(period), new ATVar(kSmooth)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// TRIX
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Trix()
        {
            // Trix defaults to a period of 9.
            var retval = ABHost.CallFunction(FnTrix, out var arrayLength, new ATVar(9f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// TRIX
        /// </summary>
        /// <param name="period">Parameter period of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Trix(float period)
        {
            var retval = ABHost.CallFunction(FnTrix, out var arrayLength, new ATVar(period)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Ultimate
        /// </summary>
        /// <returns>ATArray.</returns>
        public static ATArray Ultimate()
        {
            // Ultimate always sends three periods in the order fast, medium, slow. The defaults
            // are 7, 14 and 28, filled from the right. Ultimate(5) sends 5, 14, 28.
            var retval = ABHost.CallFunction(FnUltimate, out var arrayLength, new ATVar(7f), new ATVar(14f), new ATVar(28f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Ultimate
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Ultimate(float fast)
        {
            var retval = ABHost.CallFunction(FnUltimate, out var arrayLength, new ATVar(fast), new ATVar(14f), new ATVar(28f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Ultimate
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="medium">Parameter medium of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Ultimate(float fast, float medium)
        {
            var retval = ABHost.CallFunction(FnUltimate, out var arrayLength, new ATVar(fast), new ATVar(medium), new ATVar(28f)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// Ultimate
        /// </summary>
        /// <param name="fast">Parameter fast of type: value</param>
        /// <param name="medium">Parameter medium of type: value</param>
        /// <param name="slow">Parameter slow of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray Ultimate(float fast, float medium, float slow)
        {
            var retval = ABHost.CallFunction(FnUltimate, out var arrayLength, new ATVar(fast), new ATVar(medium), new ATVar(slow)); 
            return retval.GetArray(arrayLength);
        }

        /// <summary>
        /// PERCENTRANK
        /// </summary>
        /// <param name="array">Parameter array of type: array</param>
        /// <param name="range">Parameter range of type: value</param>
        /// <returns>ATArray.</returns>
        public static ATArray PercentRank(ATArray array, float range)
        {
            // PercentRank has no default for range. Its result is sized to the passed array.
            var retval = ABHost.CallFunction(FnPercentRank, new ATVar(array), new ATVar(range)); 
            return retval.GetArray(array.length);
        }
    }
}
