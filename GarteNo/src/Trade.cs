/*
 * Wraps a host trade object reached through COM late binding and exposes its methods and
 * properties as typed .NET members. Every member forwards to ComInvoker on the wrapped IDispatch
 * and converts the returned object with System.Convert; Handle alone uses a direct cast. Dispatch
 * ids for nine members are looked up once, on the first construction, and kept in static fields
 * shared by all instances. The remaining members pass their name string on each call instead.
 * Equality and hashing rest on the host's Handle, so two wrappers around the same host trade
 * compare equal.
 */
using System;
namespace GarteNo {
    public class Trade {
        /// <summary>
        /// Private, so code outside the class cannot build a Trade without a host object; instances
        /// come from the internal constructor.
        /// </summary>
        private Trade() {
        }
        /// <summary>
        /// tradeObject must implement IDispatch, or the cast throws InvalidCastException.
        /// </summary>
        internal Trade(object tradeObject) {
            trade = (GarteNo.PlugIn.Protected.IDispatch) tradeObject;
            // dispIdAddCustomMetric starts at -1 and serves as the marker. Only while it is still
            // -1 are all nine ids fetched from this instance's object. Later constructions skip
            // the block and reuse the static values for their own objects.
            if (Trade.dispIdAddCustomMetric == -1) {
                Trade.dispIdAddCustomMetric = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "AddCustomMetric");
                Trade.dispIdGetPositionValue = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "GetPositionValue");
                Trade.dispIdGetPrice = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "GetPrice");
                Trade.dispIdGetProfit = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "GetProfit");
                Trade.dispIdGetEntryValue = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "GetEntryValue");
                Trade.dispIdGetPercentProfit = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "GetPercentProfit");
                Trade.dispIdBarsInTrade = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "BarsInTrade");
                Trade.dispIdIsLong = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "IsLong");
                Trade.dispIdIsOpen = GarteNo.PlugIn.Protected.ComInvoker.GetDispId(trade, "IsOpen");
            }
        }
        /// <summary>
        /// Two wrappers are equal when their host Handles match, so equality means "same host
        /// handle" rather than same wrapper instance.
        /// </summary>
        public override bool Equals(object obj) {
            // Each side's Handle is read from the host on every call, so a successful type check
            // costs two COM property reads. A null or non-Trade argument fails the type check and
            // returns false before any read.
            return ((obj is GarteNo.Trade) && (this.Handle == ((GarteNo.Trade) obj).Handle));
        }
        public override int GetHashCode() {
            // Hashing the string form of the long keeps the hash consistent with Equals, because
            // equal Handles give equal strings and so equal hashes. For example, a Handle of 42 is
            // hashed as the string "42".
            return this.Handle.ToString().GetHashCode();
        }
        /// <summary>
        /// The float and string overloads share one cached dispatch id. The host receives the value
        /// boxed as whichever type the caller passed, and its reply is converted to int.
        /// </summary>
        public int AddCustomMetric(string title, float value) {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdAddCustomMetric, new object[] { title, value });
            return System.Convert.ToInt32(retVal);
        }
        public int AddCustomMetric(string title, string value) {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdAddCustomMetric, new object[] { title, value });
            return System.Convert.ToInt32(retVal);
        }
        /// <summary>
        /// Looked up by name on each call, unlike the cached-id members; includingExit is passed
        /// through unchanged.
        /// </summary>
        public float GetCommission(bool includingExit) {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethod(this.trade, "GetCommission", new object[] { includingExit });
            return System.Convert.ToSingle(retVal);
        }
        public double GetEntryValue() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetEntryValue, new object[0]);
            return System.Convert.ToDouble(retVal);
        }
        public float GetMAE() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethod(this.trade, "GetMAE", new object[0]);
            return System.Convert.ToSingle(retVal);
        }
        public float GetMFE() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethod(this.trade, "GetMFE", new object[0]);
            return System.Convert.ToSingle(retVal);
        }
        public double GetPercentProfit() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetPercentProfit, new object[0]);
            return System.Convert.ToDouble(retVal);
        }
        public double GetPositionValue() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetPositionValue, new object[0]);
            return System.Convert.ToDouble(retVal);
        }
        /// <summary>
        /// Maps the enum to a one-letter code before calling the host's GetPrice: Open becomes "O",
        /// High "H", Low "L", Close "C" and ExchangeRate "F". Any other value leaves priceField at
        /// its initial value, which is sent as is.
        /// </summary>
        public float GetPrice(int bar, TradePriceField field) {
            string priceField;
            object retVal;

            priceField = string.Empty;

            if (field == TradePriceField.Open) {
                priceField = "O";
            } else if (field == TradePriceField.High) {
                priceField = "H";
            } else if (field == TradePriceField.Low) {
                priceField = "L";
            } else if (field == TradePriceField.Close) {
                priceField = "C";
            } else if (field == TradePriceField.ExchangeRate) {
                priceField = "F";
            }

            // Arguments go in the order bar, then code, and the host's reply is converted to
            // float.
            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetPrice, new object[] { bar, priceField });
            return System.Convert.ToSingle(retVal);
        }
        /// <summary>
        /// Sends the caller's field string straight through, with no mapping or checking. The enum
        /// overload above produces the codes O, H, L, C and F.
        /// </summary>
        public float GetPrice(int bar, string field) {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetPrice, new object[] { bar, field });
            return System.Convert.ToSingle(retVal);
        }
        public double GetProfit() {
            object retVal;

            retVal = GarteNo.PlugIn.Protected.ComInvoker.InvokeMethodById(this.trade, Trade.dispIdGetProfit, new object[0]);
            return System.Convert.ToDouble(retVal);
        }
        /// <summary>
        /// Read through the cached dispatch id, like IsLong and IsOpen; the other properties go by
        /// name on every access.
        /// </summary>
        public int BarsInTrade {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetPropertyById(this.trade, Trade.dispIdBarsInTrade);
                return System.Convert.ToInt32(retVal);
            }
        }
        /// <summary>
        /// The result is exposed as a float produced by Convert.ToSingle, not as a DateTime, so
        /// callers receive the host value in numeric form.
        /// </summary>
        public float EntryDateTime {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "EntryDateTime");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float EntryFxRate {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "EntryFxRate");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float EntryPrice {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "EntryPrice");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float ExitDateTime {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "ExitDateTime");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float ExitFxRate {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "ExitFxRate");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float ExitPrice {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "ExitPrice");
                return System.Convert.ToSingle(retVal);
            }
        }
        /// <summary>
        /// Uses a direct unboxing cast instead of Convert, so the boxed value must be exactly a
        /// long. A boxed int or double would throw InvalidCastException. Equals and GetHashCode
        /// both depend on this value.
        /// </summary>
        public long Handle {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "Handle");
                return ((long) retVal);
            }
        }
        public bool IsLong {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetPropertyById(this.trade, Trade.dispIdIsLong);
                return System.Convert.ToBoolean(retVal);
            }
        }
        public bool IsOpen {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetPropertyById(this.trade, Trade.dispIdIsOpen);
                return System.Convert.ToBoolean(retVal);
            }
        }
        public float MarginDeposit {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "MarginDeposit");
                return System.Convert.ToSingle(retVal);
            }
        }
        /// <summary>
        /// Converted to double, unlike MarginDeposit and most other numeric properties, which are
        /// narrowed to float.
        /// </summary>
        public double MarginLoan {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "MarginLoan");
                return System.Convert.ToDouble(retVal);
            }
        }
        public float PointValue {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "PointValue");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float RoundLotSize {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "RoundLotSize");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float Score {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "Score");
                return System.Convert.ToSingle(retVal);
            }
        }
        public float Shares {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "Shares");
                return System.Convert.ToSingle(retVal);
            }
        }
        /// <summary>
        /// Convert.ToString returns an empty string when the host returns null, so this property
        /// does not yield null in that case.
        /// </summary>
        public string Symbol {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "Symbol");
                return System.Convert.ToString(retVal);
            }
        }
        public float TickSize {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "TickSize");
                return System.Convert.ToSingle(retVal);
            }
        }
        public string FullName {
            get {
                object retVal;

                retVal = GarteNo.PlugIn.Protected.ComInvoker.GetProperty(this.trade, "FullName");
                return System.Convert.ToString(retVal);
            }
        }
        /// <summary>
        /// The wrapped host object; every method and property of this class calls through it.
        /// </summary>
        private GarteNo.PlugIn.Protected.IDispatch trade;
        /// <summary>
        /// -1 marks the ids as not yet resolved. The constructor checks only this field and fills
        /// all nine together.
        /// </summary>
        private static int dispIdAddCustomMetric = -1;
        /// <summary>
        /// These id fields have no marker of their own; they hold resolved ids once
        /// dispIdAddCustomMetric is no longer -1.
        /// </summary>
        private static int dispIdGetPositionValue;
        private static int dispIdGetPrice;
        private static int dispIdGetProfit;
        private static int dispIdGetEntryValue;
        private static int dispIdGetPercentProfit;
        private static int dispIdBarsInTrade;
        private static int dispIdIsLong;
        private static int dispIdIsOpen;
    }
}
