/*
 * Wraps a late-bound COM backtester object so C# code can drive a portfolio backtest. Each method
 * packs its arguments into an object array, forwards it over IDispatch through ComInvoker, and
 * converts the returned value to a .NET type or to a Trade, Signal, Stats or MonteCarloSim
 * wrapper. Eight members are called through dispatch ids that the first constructed instance
 * caches in static fields; the rest are looked up by name on every call. Overloads with fewer
 * parameters fill the missing trailing arguments with fixed defaults, so the COM method always
 * gets its full argument list. Every wrapper-returning method returns null when the COM call
 * yields null.
 */
using GarteNo.PlugIn.Protected;
using System;

namespace GarteNo
{
    /// <summary>
    /// Code outside the assembly cannot create instances, because the only usable constructor is
    /// internal and takes an existing COM object.
    /// </summary>
    public class Backtester
    {
        /// <summary>
        /// Private so that no wrapper can exist without an underlying dispatch object; nothing in
        /// this class calls it.
        /// </summary>
        private Backtester()
        {
        }

        /// <summary>
        /// The object must implement IDispatch, otherwise the cast throws
        /// InvalidCastException. The first instance built looks up and caches the dispatch ids in
        /// static fields shared by all later instances.
        /// </summary>
        internal Backtester(Object BacktesterObject)
        {
            // Holding the object as IDispatch lets every later call go through ComInvoker's
            // dispatch helpers.
            backtester = (IDispatch)BacktesterObject;

            // Only dispIdAddCustomMetric starts at the -1 sentinel and the other ids start at
            // zero, so this one check decides whether all eight ids still need resolving. None of
            // them is valid until the first constructor has run.
            if (dispIdAddCustomMetric == -1)
            {
                // Resolving the names once lets the id-based methods below call InvokeMethodById
                // instead of paying for a name lookup on each call, as the by-name methods do.
                dispIdAddCustomMetric = ComInvoker.GetDispId(backtester, "AddCustomMetric");
                dispIdBacktest = ComInvoker.GetDispId(backtester, "Backtest");
                dispIdEnterTrade = ComInvoker.GetDispId(backtester, "EnterTrade");
                dispIdExitTrade = ComInvoker.GetDispId(backtester, "ExitTrade");
                dispIdScaleTrade = ComInvoker.GetDispId(backtester, "ScaleTrade");
                dispIdGetNextTrade = ComInvoker.GetDispId(backtester, "GetNextTrade");
                dispIdGetNextSignal = ComInvoker.GetDispId(backtester, "GetNextSignal");
                dispIdGetNextOpenPos = ComInvoker.GetDispId(backtester, "GetNextOpenPos");
            }
        }


        /// <summary>
        /// Fills in the defaults: long-only and short-only values of 0, then 2 for decPlaces and 2
        /// for combineMethod. Convert.ToBoolean turns a null result into false.
        /// </summary>
        public Boolean AddCustomMetric(String title, float value)
        {
            Object result;

            result =  ComInvoker.InvokeMethodById(backtester, dispIdAddCustomMetric, new object[] { title, value, 0f, 0f, 2f, 2f });
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// Same call as the full form, with decPlaces and combineMethod both fixed at 2.
        /// </summary>
        public Boolean AddCustomMetric(String title, float value, float longOnlyValue, float shortOnlyValue)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdAddCustomMetric, new object[] { title, value, longOnlyValue, shortOnlyValue, 2f, 2f });
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// combineMethod stays at 2, as in the shorter overloads.
        /// </summary>
        public Boolean AddCustomMetric(String title, float value, float longOnlyValue, float shortOnlyValue, float decPlaces)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdAddCustomMetric, new object[] { title, value, longOnlyValue, shortOnlyValue, decPlaces, 2f });
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// Full form: all six arguments reach the COM method unchanged and in this order.
        /// </summary>
        public Boolean AddCustomMetric(String title, float value, float longOnlyValue, float shortOnlyValue, float decPlaces, float combineMethod)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdAddCustomMetric, new object[] { title, value, longOnlyValue, shortOnlyValue, decPlaces, combineMethod });
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// Equivalent to Backtest(false).
        /// </summary>
        public Boolean Backtest()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdBacktest, new object[] { false });
            return Convert.ToBoolean(result);
        }


        /// <summary>
        /// The flag is passed through unchanged, and the result is false if the COM method returns
        /// null.
        /// </summary>
        public Boolean Backtest(Boolean noTradeList)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdBacktest, new object[] { noTradeList });
            return Convert.ToBoolean(result);
        }


        /// <summary>
        /// The COM EnterTrade always receives ten arguments. Each overload passes its own
        /// parameters in order and fills the remaining slots with ATFloat.Null, so this form sends
        /// five ATFloat.Null values after positionSize. Convert.ToInt32 yields 0 for a null result.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// positionScore goes into slot six, followed by four ATFloat.Null fillers.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize, float positionScore)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             positionScore,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// roundLotSize goes into slot seven, and three fillers remain.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize, float positionScore, float roundLotSize)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             positionScore,
                                                             roundLotSize,
                                                             ATFloat.Null,
                                                             ATFloat.Null,
                                                             ATFloat.Null
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// marginDeposit goes into slot eight, leaving two fillers.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize, float positionScore, float roundLotSize, float marginDeposit)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             positionScore,
                                                             roundLotSize,
                                                             marginDeposit,
                                                             ATFloat.Null,
                                                             ATFloat.Null
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// tickSize goes into slot nine, and only the pointValue slot is filled with ATFloat.Null.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize, float positionScore, float roundLotSize, float marginDeposit, float tickSize)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             positionScore,
                                                             roundLotSize,
                                                             marginDeposit,
                                                             tickSize,
                                                             ATFloat.Null
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// The caller supplies all ten slots, so no ATFloat.Null is sent.
        /// </summary>
        public int EnterTrade(int bar, String symbol, Boolean isLong, float price, float positionSize, float positionScore, float roundLotSize, float marginDeposit, float tickSize, float pointValue)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdEnterTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             isLong,
                                                             price,
                                                             positionSize,
                                                             positionScore,
                                                             roundLotSize,
                                                             marginDeposit,
                                                             tickSize,
                                                             pointValue
                                                         });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Sends 1 as the fourth argument, the same as calling ExitTrade(bar, symbol, price, 1).
        /// </summary>
        public int ExitTrade(int bar, String symbol, float price)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdExitTrade, new Object[]{
                                                             bar,
                                                             symbol,
                                                             price,
                                                             1
                                                         });
            return Convert.ToInt32(result);
        }


        public int ExitTrade(int bar, String symbol, float price, int exitType)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdExitTrade, new Object[]{
                                                              bar,
                                                              symbol,
                                                              price,
                                                              exitType
                                                          });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Identifies the position by a long handle in the second slot instead of a symbol string.
        /// The dispatch id is the same, so the COM method receives whichever type occupies that
        /// slot.
        /// </summary>
        public int ExitTrade(int bar, long handle, float price, int exitType)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdExitTrade, new Object[]{
                                                              bar,
                                                              handle,
                                                              price,
                                                              exitType
                                                          });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Looked up by name on every call rather than through a cached id. A null COM result
        /// becomes a null Trade instead of a wrapper around nothing.
        /// </summary>
        public Trade FindOpenPos(String symbol)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "FindOpenPos", new Object[]{
                                                                symbol
                                                            });

            if (result != null)
                return new Trade(result);
            else
                return null;
        }


        /// <summary>
        /// The enum is cast to Int32 so that the COM side receives its numeric value rather than a
        /// boxed .NET enum.
        /// </summary>
        public Signal FindSignal(int bar, String symbol, SignalDirection type)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "FindSignal", new Object[]{
                                                              bar,
                                                              symbol,
                                                              (Int32)type
                                                          });

            if (result != null)
                return new Signal(result);
            else
                return null;
        }


        /// <summary>
        /// Uses the same enum-to-Int32 conversion as FindSignal, and a null result converts to 0.
        /// </summary>
        public int GetSignalQty(int bar, SignalDirection type)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetSignalQty", new Object[]{
                                                                 bar,
                                                                 (Int32)type
                                                             });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Counterpart of GetNextOpenPos, resolved by name; returns null when the COM call yields
        /// no object.
        /// </summary>
        public Trade GetFirstOpenPos()
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetFirstOpenPos", new Object[]{});

            if (result != null)
                return new Trade(result);
            else
                return null;
        }


        /// <summary>
        /// Counterpart of GetNextSignal, which also takes a bar; looked up by name, while
        /// GetNextSignal uses a cached id.
        /// </summary>
        public Signal GetFirstSignal(int bar)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetFirstSignal", new Object[]{ bar
                                                            });

            if (result != null)
                return new Signal(result);
            else
                return null;
        }


        /// <summary>
        /// Counterpart of GetNextTrade; a null COM result gives a null Trade.
        /// </summary>
        public Trade GetFirstTrade()
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetFirstTrade", new Object[]{});

            if (result != null)
                return new Trade(result);
            else
                return null;
        }


        /// <summary>
        /// Uses the cached dispatch id, and a null COM result gives a null Trade.
        /// </summary>
        public Trade GetNextOpenPos()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdGetNextOpenPos, new Object[]{});

            if (result != null)
                return new Trade(result);
            else
                return null;
        }


        /// <summary>
        /// The bar is forwarded through the cached id; a null COM result gives a null Signal.
        /// </summary>
        public Signal GetNextSignal(int bar)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdGetNextSignal, new Object[]{ bar
                                                          });

            if (result != null)
                return new Signal(result);
            else
                return null;
        }


        /// <summary>
        /// Uses the cached dispatch id; returns null when the COM call yields no object.
        /// </summary>
        public Trade GetNextTrade()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdGetNextTrade, new Object[]{});

            if (result != null)
                return new Trade(result);
            else
                return null;
        }


        /// <summary>
        /// Returns the count reported by the COM side, or 0 if it returns null.
        /// </summary>
        public int GetOpenPosQty()
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetOpenPosQty", new Object[]{});
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// The enum is passed as its Int32 value. Each Stats wrapper it creates relies on the
        /// GetValue id that the first Stats instance cached.
        /// </summary>
        public Stats GetPerformanceStats(StatType type)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetPerformanceStats", new Object[]{
                                                                     (Int32)type
                                                                 });

            if (result != null)
                return new Stats(result);
            else
                return null;
        }


        /// <summary>
        /// Fire-and-forget call: any value the COM method returns is discarded.
        /// </summary>
        public void HandleStops(int bar)
        {
            ComInvoker.InvokeMethod(backtester, "HandleStops", new Object[]{ bar
                                           });
        }


        /// <summary>
        /// No arguments are sent, and any return value is discarded.
        /// </summary>
        public void ListTrades()
        {
            ComInvoker.InvokeMethod(backtester, "ListTrades", new Object[]{});
        }


        /// <summary>
        /// Looked up by name, and any return value is discarded.
        /// </summary>
        public void PostProcess()
        {
            ComInvoker.InvokeMethod(backtester, "PostProcess", new Object[]{});
        }


        /// <summary>
        /// Looked up by name, and any return value is discarded.
        /// </summary>
        public void PreProcess()
        {
            ComInvoker.InvokeMethod(backtester, "PreProcess", new Object[]{});
        }


        /// <summary>
        /// Returns false if the COM method returns null.
        /// </summary>
        public Boolean ProcessTradeSignals(int bar)
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "ProcessTradeSignals", new Object[]{ bar
                                                             });
            return Convert.ToBoolean(result);
        }


        /// <summary>
        /// The text is passed to the COM method unchanged.
        /// </summary>
        public void RawTextOutput(String text)
        {
            ComInvoker.InvokeMethod(backtester, "RawTextOutput", new Object[]{ text
                                             });
        }


        /// <summary>
        /// The COM ScaleTrade always receives six arguments; without a deposit, the last slot is
        /// sent as ATFloat.Null.
        /// </summary>
        public int ScaleTrade(int bar, String symbol, Boolean increase, float price, float positionSize)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdScaleTrade, new Object[]{
                                                                bar,
                                                                symbol,
                                                                increase,
                                                                price,
                                                                positionSize,
                                                                ATFloat.Null
                                                            });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// The caller's deposit fills the sixth slot instead of ATFloat.Null.
        /// </summary>
        public int ScaleTrade(int bar, String symbol, Boolean increase, float price, float positionSize, float deposit)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdScaleTrade, new Object[]{
                                                                bar,
                                                                symbol,
                                                                increase,
                                                                price,
                                                                positionSize,
                                                                deposit
                                                            });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Passes a long handle where the other overloads pass a symbol, using the same dispatch
        /// id.
        /// </summary>
        public int ScaleTrade(int bar, long handle, Boolean increase, float price, float positionSize, float deposit)
        {
            Object result;

            result = ComInvoker.InvokeMethodById(backtester, dispIdScaleTrade, new Object[]{
                                                                bar,
                                                                handle,
                                                                increase,
                                                                price,
                                                                positionSize,
                                                                deposit
                                                            });
            return Convert.ToInt32(result);
        }


        /// <summary>
        /// Both integers are passed in order, and any return value is discarded.
        /// </summary>
        public void UpdateStats(int bar, int timeInsideBar)
        {
            ComInvoker.InvokeMethod(backtester, "UpdateStats", new Object[]{
                                               bar,
                                               timeInsideBar
                                           });
        }


        /// <summary>
        /// Read by name on every access, so each read is a fresh COM call; a null result reads as
        /// 0.
        /// </summary>
        public double Cash
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(backtester, "Cash");
                return Convert.ToDouble(result);
            }
        }


        /// <summary>
        /// Each access makes a new COM property read, and a null result reads as 0.
        /// </summary>
        public double Equity
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(backtester, "Equity");
                return Convert.ToDouble(result);
            }
        }


        /// <summary>
        /// Expects the COM property to be an object array of boxed floats. The cast to Object[]
        /// throws InvalidCastException for any other type, and the (float) unboxing throws if an
        /// element is boxed as another numeric type such as double. A null property gives a null
        /// array.
        /// </summary>
        public ATArray EquityArray
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(backtester, "EquityArray");
                if (result == null) return null;
                Object[] valuesObj = (Object[])result;

                ATArray values = new ATArray();

                for (int i = 0; i < values.length; i++)
                {
                    values[i] = (float)valuesObj[i];
                }

                return values;
            }
        }


        /// <summary>
        /// Each access makes a new COM property read, and a null result reads as 0.
        /// </summary>
        public double InitialEquity
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(backtester, "InitialEquity");
                return Convert.ToDouble(result);
            }
        }


        /// <summary>
        /// Each access makes a new COM property read, and a null result reads as 0.
        /// </summary>
        public double MarginLoan
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(backtester, "MarginLoan");
                return Convert.ToDouble(result);
            }
        }

        /// <summary>
        /// Looked up by name, and a null COM result gives a null MonteCarloSim.
        /// </summary>
        public MonteCarloSim GetMonteCarloSim()
        {
            Object result;

            result = ComInvoker.InvokeMethod(backtester, "GetMonteCarloSim", new Object[] { });

            if (result != null)
                return new MonteCarloSim(result);
            else
                return null;
        }

        #region Fields

        /// <summary>
        /// The -1 sentinel marks the ids as unresolved; the constructor checks only this field.
        /// </summary>
        static int dispIdAddCustomMetric = -1;
        /// <summary>
        /// Shared by all instances, and zero until the first constructor resolves it.
        /// </summary>
        static int dispIdBacktest;
        static int dispIdEnterTrade;
        static int dispIdExitTrade;
        static int dispIdScaleTrade;
        static int dispIdGetNextSignal;
        static int dispIdGetNextTrade;
        static int dispIdGetNextOpenPos;
        /// <summary>
        /// The per-instance COM object that every call in this class is sent to.
        /// </summary>
        IDispatch backtester;

        #endregion
    }
}
