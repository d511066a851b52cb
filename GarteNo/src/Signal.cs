/*
 * Wraps a COM signal object. The four Is* queries go through dispatch ids that the first
 * constructed Signal caches in static fields, while every property is read by name through
 * ComInvoker on each access. PosScore, PosSize and Price are also writable, and their setters use
 * reflection's InvokeMember instead of ComInvoker. Backtester creates instances only from non-null
 * COM results.
 */
using System;
using GarteNo.PlugIn.Protected;

namespace GarteNo
{
    public class Signal
    {
        private Signal()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not support IDispatch.
        /// dispIdIsEntry serves as the sentinel for all four ids.
        /// </summary>
        internal Signal(Object signalObject)
        {
            signal = (IDispatch)signalObject;

            if (dispIdIsEntry == -1)
            {
                dispIdIsEntry = ComInvoker.GetDispId(signal, "IsEntry");
                dispIdIsExit = ComInvoker.GetDispId(signal, "IsExit");
                dispIdIsLong = ComInvoker.GetDispId(signal, "IsLong");
                dispIdIsScale = ComInvoker.GetDispId(signal, "IsScale");
            }

        }
        /// <summary>
        /// Stays -1 until the first Signal resolves the ids; the other three ids are zero until
        /// then.
        /// </summary>
        static int dispIdIsEntry = -1;

        /// <summary>
        /// Calls through the cached id, and a null result gives false.
        /// </summary>
        public Boolean IsEntry()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(signal, dispIdIsEntry, new Object[] { });
            return Convert.ToBoolean(result);
        }


        public Boolean IsExit()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(signal, dispIdIsExit, new Object[] { });
            return Convert.ToBoolean(result);
        }


        public Boolean IsLong()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(signal, dispIdIsLong, new Object[] { });
            return Convert.ToBoolean(result);
        }


        public Boolean IsScale()
        {
            Object result;

            result = ComInvoker.InvokeMethodById(signal, dispIdIsScale, new Object[] { });
            return Convert.ToBoolean(result);
        }


        /// <summary>
        /// A fresh COM read on each access; a null result becomes 0.
        /// </summary>
        public float MarginDeposit
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "MarginDeposit");
                return Convert.ToSingle(result);
            }
        }

        public float PointValue
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "PointValue");
                return Convert.ToSingle(result);
            }
        }


        public float PosScore
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "PosScore");
                return Convert.ToSingle(result);
            }
            set
            {
                // Writes by late binding on the runtime type of the COM object, bypassing
                // ComInvoker; the float is sent as a single boxed argument.
                signal.GetType().InvokeMember("PosScore", System.Reflection.BindingFlags.SetProperty, null, signal, new object[] { value });
            }
        }


        public float PosSize
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "PosSize");
                return Convert.ToSingle(result);
            }
            set
            {
                // Set the same way as PosScore, by reflection rather than through ComInvoker.
                signal.GetType().InvokeMember("PosSize", System.Reflection.BindingFlags.SetProperty, null, signal, new object[] { value });
            }
        }


        public float Price
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "Price");
                return Convert.ToSingle(result);
            }
            set
            {
                signal.GetType().InvokeMember("Price", System.Reflection.BindingFlags.SetProperty, null, signal, new object[] { value });
            }
        }


        public SignalReason Reason
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "Reason");
                // The integer is cast to SignalReason without a range check, so an unknown code
                // yields an undefined enum value instead of an exception.
                return (SignalReason)Convert.ToInt32(result);
            }
        }


        public float RoundLotSize
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "RoundLotSize");
                return Convert.ToSingle(result);
            }
        }


        public String Symbol
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "Symbol");
                // Convert.ToString returns an empty string for a null result.
                return Convert.ToString(result);
            }
        }


        public float TickSize
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "TickSize");
                return Convert.ToSingle(result);
            }
        }


        public SignalType Type
        {
            get
            {
                Object result;

                result = ComInvoker.GetProperty(signal, "Type");
                // Same unchecked integer-to-enum cast as Reason.
                return (SignalType)Convert.ToInt32(result);
            }
        }

        #region Fields

        static int dispIdIsExit;
        static int dispIdIsLong;
        static int dispIdIsScale;
        /// <summary>
        /// The per-instance COM object that all reads and writes go to.
        /// </summary>
        IDispatch signal;

        #endregion
    }
}
