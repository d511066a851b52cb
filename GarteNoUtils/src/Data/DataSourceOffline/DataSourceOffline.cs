/*
 * Serves quotes to the host from a background queue: GetQuotesEx registers each ticker, queues it
 * once, and on a later call merges the quotes a thread-pool worker gathered for it. The worker,
 * started by the constructor, waits on a ManualResetEvent, takes one ticker at a time from
 * queueGetQuotes, calls the overridable Ticker_GetQuotes hook, marks the ticker Processed and
 * calls NotifyQuotesUpdate. The queue object is also the lock for itself and for signalling, and
 * TickerData.Status carries each ticker through New, Queued, Processed and Ready. Notify rebuilds
 * or clears this state when the host loads or unloads a database, and subclasses plug in through
 * the Plugin_ and Ticker_ methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using GarteNo.Data;

namespace GarteNo.Utils.Data.DataSourceOffline
{
    public class DataSourceOffline : DataSourceBase
    {
        // Constants

        private const string LogSource = "GarteNo.Utils.Data.DataSourceOffline";
        private const string LogCategory = "Error";

        // Class variables

        protected TickerDataCollection Tickers;
        /// <summary>
        /// Overwritten on every Notify call with the workspace the host passed.
        /// </summary>
        protected Workspace Workspace;

        /// <summary>
        /// True only after Plugin_Initialize returned true, so Plugin_Terminate runs only for a
        /// plugin that actually initialized.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Tickers waiting for the worker; also the lock guarding both the queue and changes to the
        /// event's state.
        /// </summary>
        private Queue<TickerData> queueGetQuotes;
        /// <summary>
        /// Stays signalled while work may exist, so WaitOne returns at once; only the worker resets
        /// it, and only when the queue is empty.
        /// </summary>
        private ManualResetEvent manualResetEvent;

        /// <summary>
        /// Time of the last NotifyQuotesUpdate issued after a processed ticker; drives the
        /// one-second idle check in the worker.
        /// </summary>
        private DateTime lastNotificationTime;

        #region Constructor / Destructor

        public DataSourceOffline(string settings)
            : base(settings)
        {
            this.Tickers = new TickerDataCollection();

            this.queueGetQuotes = new Queue<TickerData>();
            this.manualResetEvent = new ManualResetEvent(false);

            // The worker loop runs for the object's lifetime and ends only when it finds
            // queueGetQuotes null.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessQueueGetQuotes), null);
        }

        ~DataSourceOffline()
        {
            lock (this.queueGetQuotes)
            {
                this.queueGetQuotes.Clear();
            }
            // Nulling the queue, then setting the event, wakes the worker so its null check makes
            // it return.
            this.queueGetQuotes = null;

            this.manualResetEvent.Set();
        }

        #endregion

        #region Plugin Metodos

        public virtual bool Plugin_Initialize()
        {
            return true;
        }

        public virtual void Plugin_Terminate()
        {
        }

        public virtual void Ticker_Added(TickerData tickerData)
        {
        }

        /// <summary>
        /// Runs on the worker thread; whatever it leaves in tickerData.Quotes is merged into the
        /// host's array on a later GetQuotesEx for this ticker.
        /// </summary>
        public virtual void Ticker_GetQuotes(TickerData tickerData)
        {
        }

        public virtual void Ticker_Ready(TickerData tickerData)
        {
        }

        #endregion

        #region DataSourceBase Methods

        public override void GetQuotesEx(string ticker, ref QuotationArray quotes)
        {
            try
            {
                TickerData tickerData;

                if (!this.Tickers.IsTickerRegistered(ticker))
                {
                    tickerData = this.Tickers.RegisterTickerData(ticker);

                    tickerData.Status = Status.New;
                    // The new list takes the periodicity of the array the host asked with.
                    tickerData.Quotes = new QuotationList(quotes.Periodicity);
                    
                    this.Ticker_Added(tickerData);
                }
                else
                {
                    tickerData = this.Tickers.GetTickerData(ticker);
                }

                // Each request moves a ticker at most one step: New becomes Queued here, the
                // worker turns Queued into Processed, and the next request turns Processed into
                // Ready; Queued, Ready and Failed leave the quotes untouched.
                switch (tickerData.Status)
                {
                    case Status.New:
                        tickerData.Status = Status.Queued;

                        lock (this.queueGetQuotes)
                        {
                            // Enqueue and Set happen under the same lock the worker resets under,
                            // so the signal for this ticker cannot be lost.
                            this.queueGetQuotes.Enqueue(tickerData);
                            this.manualResetEvent.Set();
                        }
                        break;
                    case Status.Queued:
                        break;
                    case Status.Processed:
                        if (null != tickerData.Quotes)
                        {
                            // Merging happens only once, on the Processed-to-Ready step; later
                            // requests for a Ready ticker return the host's array unchanged.
                            quotes.Merge(tickerData.Quotes);
                        }

                        tickerData.Status = Status.Ready;

                        this.Ticker_Ready(tickerData);
                        break;
                    case Status.Ready:
                        break;
                    case Status.Failed:
                        break;
                }
            }
            catch (Exception excp)
            {
                // Errors are logged, not rethrown, so the host call always returns normally.
                DataSourceBase.DotNetLog(LogSource, LogCategory, excp.ToString());
            }
        }

        public override bool Notify(ref PluginNotification notifyData)
        {
            bool retVal = true;

            this.Workspace = notifyData.Workspace;

            try
            {
                switch (notifyData.Reason)
                {
                    case Reason.DatabaseLoaded:
                        lock (this.queueGetQuotes)
                        {
                            // Drops tickers still waiting from the old database, and forgets every
                            // ticker, so the next request for one queues it again.
                            this.queueGetQuotes.Clear();
                            this.Tickers = new TickerDataCollection();
                            // Wakes the worker so it sees the emptied queue and goes through its
                            // idle reset.
                            this.manualResetEvent.Set();
                        }

                        if (this.isInitialized)
                        {
                            this.Plugin_Terminate();
                        }

                        // The result is returned to the host and recorded; if it throws, the
                        // exception is logged and retVal keeps the true it started with.
                        retVal = this.Plugin_Initialize();
                        this.isInitialized = retVal;
                        break;
                    case Reason.DatabaseUnloaded:
                        lock (this.queueGetQuotes)
                        {
                            this.queueGetQuotes.Clear();
                            this.manualResetEvent.Set();
                        }

                        if (this.isInitialized)
                        {
                            this.Plugin_Terminate();
                        }

                        // Cleared even when Plugin_Terminate was skipped, so the next
                        // DatabaseLoaded runs no termination.
                        this.isInitialized = false;
                        break;
                }

            }
            catch (Exception excp)
            {
                DataSourceBase.DotNetLog(LogSource, LogCategory, excp.ToString());
            }

            return retVal;
        }

        #endregion

        #region Private Methods

        void ProcessQueueGetQuotes(object state)
        {
            while (true)
            {
                this.manualResetEvent.WaitOne();

                // Exit point set up by the finalizer.
                if (null == this.queueGetQuotes)
                    return;

                TickerData tickerData = null;

                try
                {
                    lock (this.queueGetQuotes)
                    {
                        if (this.queueGetQuotes.Count > 0)
                        {
                            tickerData = this.queueGetQuotes.Dequeue();
                        }
                    }

                    if (null != tickerData)
                    {
                        // A dequeued ticker whose status is no longer Queued is dropped without
                        // calling the hook.
                        if (tickerData.Status == Status.Queued)
                        {
                            this.Ticker_GetQuotes(tickerData);

                            tickerData.Status = Status.Processed;

                            // Quotes are not handed over here; NotifyQuotesUpdate only signals the
                            // host, and the merge waits for the next GetQuotesEx with this ticker.
                            DataSourceBase.NotifyQuotesUpdate();

                            this.lastNotificationTime = DateTime.Now;
                        }
                    }
                }
                catch (Exception excp)
                {
                    DataSourceBase.DotNetLog(LogSource, LogCategory, excp.ToString());
                }


                bool queueEmpty;

                try
                {
                    lock (this.queueGetQuotes)
                    {
                        queueEmpty = this.queueGetQuotes.Count == 0;
                    }

                    if (queueEmpty == true)
                    {
                        // With the last notification at 10:00:00.0, an empty queue seen at
                        // 10:00:00.5 sleeps 100 ms and loops, while one seen at 10:00:01.1 resets
                        // the event and notifies once more.
                        if (this.lastNotificationTime.AddSeconds(1) < DateTime.Now)
                        {
                            // Reset under the lock the host enqueues under, and only while the
                            // queue is still empty, so a ticker queued meanwhile keeps its signal.
                            lock (this.queueGetQuotes)
                            {
                                if (this.queueGetQuotes.Count == 0)
                                    this.manualResetEvent.Reset();
                            }
                            DataSourceBase.NotifyQuotesUpdate();
                        }
                        else
                        {
                            // The event is still set, so the loop returns here after the sleep to
                            // recheck the idle time.
                            Thread.Sleep(100);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
    }

    public class TickerData
    {
        public String Ticker;
        public Status Status;
        public QuotationList Quotes;
    }

    public class TickerDataCollection
    {
        #region Class Variables

        private SortedDictionary<string, TickerData> mapTickerToTickerData = new SortedDictionary<string, TickerData>();

        #endregion

        #region Public Methods

        public bool IsTickerRegistered(string ticker)
        {
            // Lowercasing makes lookups case-insensitive: "MSFT" and "msft" share one entry.
            string id = ticker.ToLower();

            lock (this.mapTickerToTickerData)
            {
                return this.mapTickerToTickerData.ContainsKey(id);
            }
        }

        public TickerData RegisterTickerData(string ticker)
        {
            TickerData tickerData;

            lock (this.mapTickerToTickerData)
            {
                string id = ticker.ToLower();

                // Registering an existing ticker returns the existing entry instead of adding a
                // duplicate.
                if (this.mapTickerToTickerData.TryGetValue(id, out tickerData))
                {
                    return tickerData;
                }

                tickerData = new TickerData();
                // Keeps the casing of the first registration, while the key is lowercased.
                tickerData.Ticker = ticker;

                this.mapTickerToTickerData.Add(id, tickerData);

            }

            return tickerData;
        }

        public TickerData GetTickerData(string ticker)
        {
            TickerData data;
            string id = ticker.ToLower();

            lock (this.mapTickerToTickerData)
            {
                // Leaves data null when the ticker is not registered.
                this.mapTickerToTickerData.TryGetValue(id, out data);
            }

            return data;
        }

        public string[] GetAllTickers()
        {
            // The array holds lowercased keys, in the sorted order of the dictionary.
            string[] tickerList = new string[this.mapTickerToTickerData.Count];

            this.mapTickerToTickerData.Keys.CopyTo(tickerList, 0);

            return tickerList;
        }

        #endregion
    }
}
