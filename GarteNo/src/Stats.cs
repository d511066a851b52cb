/*
 * Wraps a COM statistics object, as returned by Backtester.GetPerformanceStats, and reads single
 * metrics from it by string key. The public constants name keys to pass to GetValue. GetValue
 * forwards one key to the COM GetValue method through a dispatch id that the first Stats instance
 * caches in a static field.
 */
using System;
using GarteNo.PlugIn.Protected;

namespace GarteNo
{
    public class Stats
    {
        /// <summary>
        /// The strings are sent to COM verbatim, and some differ from their constant names: Car and
        /// Rar are upper case, and CarMdd and RarMdd contain a slash.
        /// </summary>
        public const string InitialCapital = "InitialCapital";
        public const string EndingCapital = "EndingCapital";
        public const string NetProfit = "NetProfit";
        public const string NetProfitPercent = "NetProfitPercent";
        public const string ExposurePercent = "ExposurePercent";
        public const string NetRAR = "NetRAR";
        public const string Car = "CAR";
        public const string Rar = "RAR";
        public const string AllQty = "AllQty";
        public const string AllPercent = "AllPercent";
        public const string AllAvgProfitLoss = "AllAvgProfitLoss";
        public const string AllAvgProfitLossPercent = "AllAvgProfitLossPercent";
        public const string AllAvgBarsHeld = "AllAvgBarsHeld";
        public const string WinnersQty = "WinnersQty";
        public const string WinnersPercent = "WinnersPercent";
        public const string WinnersTotalProfit = "WinnersTotalProfit";
        public const string WinnersAvgProfit = "WinnersAvgProfit";
        public const string WinnersAvgProfitPercent = "WinnersAvgProfitPercent";
        public const string WinnersAvgBarsHeld = "WinnersAvgBarsHeld";
        public const string WinnersMaxConsecutive = "WinnersMaxConsecutive";
        public const string WinnersLargestWin = "WinnersLargestWin";
        public const string WinnersLargestWinBars = "WinnersLargestWinBars";
        public const string LosersQty = "LosersQty";
        public const string LosersPercent = "LosersPercent";
        public const string LosersTotalLoss = "LosersTotalLoss";
        public const string LosersAvgLoss = "LosersAvgLoss";
        public const string LosersAvgLossPercent = "LosersAvgLossPercent";
        public const string LosersAvgBarsHeld = "LosersAvgBarsHeld";
        public const string LosersMaxConsecutive = "LosersMaxConsecutive";
        public const string LosersLargestLoss = "LosersLargestLoss";
        public const string LosersLargestLossBars = "LosersLargestLossBars";
        public const string MaxTradeDrawdown = "MaxTradeDrawdown";
        public const string MaxTradeDrawdownPercent = "MaxTradeDrawdownPercent";
        public const string MaxSystemDrawdown = "MaxSystemDrawdown";
        public const string MaxSystemDrawdownPercent = "MaxSystemDrawdownPercent";
        public const string RecoveryFactor = "RecoveryFactor";
        public const string CarMdd = "CAR/MDD";
        public const string RarMdd = "RAR/MDD";
        public const string ProfitFactor = "ProfitFactor";
        public const string PayoffRatio = "PayoffRatio";
        public const string StandardError = "StandardError";
        public const string Rrr = "RRR";
        public const string UlcerIndex = "UlcerIndex";
        public const string UlcerPerformanceIndex = "UlcerPerformanceIndex";
        public const string SharpeRatio = "SharpeRatio";
        public const string KRatio = "KRatio";
        public const string TransactionCosts = "TransactionCosts";


        private Stats()
        {
        }


        /// <summary>
        /// The cast throws InvalidCastException if the object does not support IDispatch; only the
        /// first instance resolves the GetValue id.
        /// </summary>
        internal Stats(Object statisticsObject)
        {
            stats = (IDispatch)statisticsObject;
            if (dispId == -1)
            {
                dispId = ComInvoker.GetDispId(stats, "GetValue");
            }
        }
        /// <summary>
        /// -1 marks the id as unresolved, and the value is shared by all Stats instances.
        /// </summary>
        static int dispId = -1;


        /// <summary>
        /// Nothing here checks the key; the result is whatever COM returns, converted with
        /// Convert.ToSingle, and a null result becomes 0.
        /// </summary>
        public float GetValue(String metricId)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(stats, dispId, new Object[]{
                                                                metricId
                                                            });
            return Convert.ToSingle(result);
        }

        /// <summary>
        /// The per-instance COM object that GetValue calls go to.
        /// </summary>
        IDispatch stats;
    }
}
