// Stand-in for the host's backtester automation object (GETBACKTESTEROBJECT) and the signal,
// trade, statistics and Monte Carlo objects it hands out. It keeps the signals, trades and open
// positions the plug-in enters, scales and exits, and computes every answer from them and from
// the chart's bars.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GarteNo;

namespace GarteNoHost
{
	public class BacktesterObject : Automation
	{
		const float Null = -1e10f;
		static BacktesterObject instance;

		readonly List<SignalObject> signals = new List<SignalObject>();
		readonly List<TradeObject> trades = new List<TradeObject>();
		readonly List<TradeObject> open = new List<TradeObject>();
		readonly Dictionary<string, float> metrics = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<int, float> equity = new Dictionary<int, float>();
		double cash;
		long nextHandle = 1;
		int signalCursor, tradeCursor, openCursor;

		public BacktesterObject()
		{
			PreProcess();
		}

		/// <summary>
		/// The answer of GETBACKTESTEROBJECT: an Object holding the backtester's IDispatch pointer.
		/// </summary>
		internal static ATVar Get()
		{
			instance = instance ?? new BacktesterObject();
			ATVar v = default(ATVar);
			v.Type = ATVarType.Object;
			v.Value.Object = Marshal.GetIDispatchForObject(instance);
			return v;
		}

		/// <summary>
		/// A price of the chart's bar when the symbol is the chart's, else the fallback.
		/// </summary>
		internal static float PriceAt(string symbol, int bar, string field, float fallback)
		{
			if (!string.Equals(symbol, Chart.Ticker, StringComparison.OrdinalIgnoreCase) || bar < 0 || bar >= Chart.Bars.Count)
				return fallback;
			Bar b = Chart.Bars[bar];
			switch (field)
			{
				case "O": return b.Open;
				case "H": return b.High;
				case "L": return b.Low;
				case "F": return 1;
				default: return b.Close;
			}
		}

		TradeObject Position(object symbolOrHandle)
		{
			return open.FirstOrDefault(t => symbolOrHandle is string ? string.Equals(t.Symbol, (string)symbolOrHandle, StringComparison.OrdinalIgnoreCase) : t.Handle == Convert.ToInt64(symbolOrHandle));
		}

		static float Or(float value, float otherwise)
		{
			return value == Null ? otherwise : value;
		}

		public bool AddCustomMetric(string title, float value, float longOnlyValue, float shortOnlyValue, float decPlaces, float combineMethod)
		{
			metrics[title] = value;
			return true;
		}

		/// <summary>
		/// The default backtest: pre-process, each bar's signals and statistics, post-process.
		/// </summary>
		public bool Backtest(bool noTradeList)
		{
			PreProcess();
			for (int bar = 0; bar < Chart.Bars.Count; bar++)
			{
				ProcessTradeSignals(bar);
				UpdateStats(bar, 2);
			}
			PostProcess();
			if (!noTradeList)
				ListTrades();
			return true;
		}

		/// <summary>
		/// Opens a position. A negative position size is a percentage of equity. Returns 0 when the
		/// symbol is already open or cash does not cover it.
		/// </summary>
		public int EnterTrade(int bar, string symbol, bool isLong, float price, float positionSize, float positionScore, float roundLotSize, float marginDeposit, float tickSize, float pointValue)
		{
			float pv = Or(pointValue, 1), lot = Or(roundLotSize, 0);
			double value = positionSize < 0 ? Equity * -positionSize / 100 : positionSize;
			double shares = value / (price * pv);
			if (lot > 0)
				shares = Math.Floor(shares / lot) * lot;
			if (Position(symbol) != null || shares <= 0 || shares * price * pv > cash)
				return 0;
			TradeObject trade = new TradeObject
			{
				Handle = nextHandle++, Symbol = symbol, IsLong = isLong, EntryBar = bar, EntryPrice = price, Shares = (float)shares,
				Score = Or(positionScore, 0), RoundLotSize = lot, MarginDeposit = Or(marginDeposit, 0), TickSize = Or(tickSize, 0), PointValue = pv,
			};
			trade.See(bar, price);
			cash -= shares * price * pv;
			open.Add(trade);
			signals.Add(new SignalObject(bar, trade, isLong ? SignalType.Buy : SignalType.Short, price, positionSize, SignalReason.None));
			return 1;
		}

		public int ExitTrade(int bar, object symbolOrHandle, float price, int exitType)
		{
			TradeObject trade = Position(symbolOrHandle);
			if (trade == null)
				return 0;
			trade.See(bar, price);
			trade.ExitBar = bar;
			trade.ExitPrice = price;
			cash += trade.Shares * trade.EntryPrice * trade.PointValue + trade.Unrealized;
			open.Remove(trade);
			trades.Add(trade);
			signals.Add(new SignalObject(bar, trade, trade.IsLong ? SignalType.Sell : SignalType.Cover, price, trade.Shares * price, (SignalReason)exitType));
			return 1;
		}

		/// <summary>
		/// Adds to or takes from an open position a position size in money.
		/// </summary>
		public int ScaleTrade(int bar, object symbolOrHandle, bool increase, float price, float positionSize, float deposit)
		{
			TradeObject trade = Position(symbolOrHandle);
			if (trade == null || price <= 0)
				return 0;
			trade.See(bar, price);
			float shares = positionSize / (price * trade.PointValue);
			if (increase)
			{
				if (shares * price * trade.PointValue > cash)
					return 0;
				trade.EntryPrice = (trade.EntryPrice * trade.Shares + price * shares) / (trade.Shares + shares);
				trade.Shares += shares;
				cash -= shares * price * trade.PointValue;
			}
			else
			{
				shares = Math.Min(shares, trade.Shares);
				float realized = (price - trade.EntryPrice) * shares * trade.PointValue * (trade.IsLong ? 1 : -1);
				trade.Realized += realized;
				trade.Shares -= shares;
				cash += shares * trade.EntryPrice * trade.PointValue + realized;
			}
			signals.Add(new SignalObject(bar, trade, increase ? SignalType.ScaleIn : SignalType.ScaleOut, price, positionSize, SignalReason.None));
			return 1;
		}

		public TradeObject FindOpenPos(string symbol) { return Position(symbol); }

		public SignalObject FindSignal(int bar, string symbol, int type)
		{
			return SignalsAt(bar, type).FirstOrDefault(s => string.Equals(s.Symbol, symbol, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Signals of a bar; type 1 takes entries only, 2 exits only, anything else both.
		/// </summary>
		IEnumerable<SignalObject> SignalsAt(int bar, int type)
		{
			return signals.Where(s => s.Bar == bar && (type == 1 ? s.IsEntry() : type == 2 ? s.IsExit() : true));
		}

		public int GetSignalQty(int bar, int type) { return SignalsAt(bar, type).Count(); }
		public TradeObject GetFirstOpenPos() { openCursor = 0; return GetNextOpenPos(); }
		public TradeObject GetNextOpenPos() { return openCursor < open.Count ? open[openCursor++] : null; }
		public TradeObject GetFirstTrade() { tradeCursor = 0; return GetNextTrade(); }
		public TradeObject GetNextTrade() { return tradeCursor < trades.Count ? trades[tradeCursor++] : null; }
		public SignalObject GetFirstSignal(int bar) { signalCursor = 0; return GetNextSignal(bar); }

		public SignalObject GetNextSignal(int bar)
		{
			SignalObject signal = SignalsAt(bar, 0).Skip(signalCursor).FirstOrDefault();
			signalCursor++;
			return signal;
		}

		public int GetOpenPosQty() { return open.Count; }
		public StatsObject GetPerformanceStats(int type) { return new StatsObject(this, trades.Where(t => type == 1 ? t.IsLong : type == 2 ? !t.IsLong : true).ToList(), metrics); }
		public MonteCarloObject GetMonteCarloSim() { return new MonteCarloObject(InitialEquity, trades.Select(t => t.GetProfit()).ToList()); }

		/// <summary>
		/// No stops are set in the stand-in, so there are none to apply.
		/// </summary>
		public void HandleStops(int bar) { }

		public void ListTrades()
		{
			foreach (TradeObject t in trades)
				Console.WriteLine("TRADE " + t.Symbol + (t.IsLong ? " long " : " short ") + t.Shares + " @ " + t.EntryPrice + " bar " + t.EntryBar + " -> " + t.ExitPrice + " bar " + t.ExitBar + " profit " + t.GetProfit().ToString("0.##"));
		}

		/// <summary>
		/// Closes every open position at its last price.
		/// </summary>
		public void PostProcess()
		{
			foreach (TradeObject t in open.ToList())
				ExitTrade(t.LastBar, t.Handle, t.LastPrice, (int)SignalReason.Normal);
		}

		/// <summary>
		/// Starts a backtest: no signals, trades or metrics, all cash.
		/// </summary>
		public void PreProcess()
		{
			signals.Clear();
			trades.Clear();
			open.Clear();
			metrics.Clear();
			equity.Clear();
			cash = InitialEquity;
		}

		/// <summary>
		/// The stand-in runs no formula, so a bar brings no signals of its own.
		/// </summary>
		public bool ProcessTradeSignals(int bar) { return true; }

		public void RawTextOutput(string text) { Console.WriteLine(text); }

		/// <summary>
		/// Marks open positions of the chart's symbol to the bar's close and records the equity.
		/// </summary>
		public void UpdateStats(int bar, int timeInsideBar)
		{
			foreach (TradeObject t in open)
				t.See(bar, PriceAt(t.Symbol, bar, "C", t.LastPrice));
			equity[bar] = (float)Equity;
		}

		public double Cash { get { return cash; } }
		public double Equity { get { return cash + open.Sum(t => t.Shares * t.EntryPrice * t.PointValue + t.Unrealized); } }
		public double InitialEquity { get { return 100000; } }
		public double MarginLoan { get { return 0; } }

		/// <summary>
		/// The equity recorded by UpdateStats for each bar, carried forward over bars without one.
		/// </summary>
		public object[] EquityArray
		{
			get
			{
				object[] values = new object[Chart.Bars.Count];
				float last = (float)InitialEquity;
				for (int i = 0; i < values.Length; i++)
					values[i] = last = equity.ContainsKey(i) ? equity[i] : last;
				return values;
			}
		}
	}

	public class SignalObject : Automation
	{
		readonly int type;
		readonly TradeObject trade;

		internal SignalObject(int bar, TradeObject trade, SignalType type, float price, float positionSize, SignalReason reason)
		{
			Bar = bar;
			this.trade = trade;
			this.type = (int)type;
			Price = price;
			PosSize = positionSize;
			PosScore = trade.Score;
			Reason = (int)reason;
		}

		internal int Bar;

		public bool IsEntry() { return type == (int)SignalType.Buy || type == (int)SignalType.Short; }
		public bool IsExit() { return type == (int)SignalType.Sell || type == (int)SignalType.Cover; }
		public bool IsLong() { return trade.IsLong; }
		public bool IsScale() { return type == (int)SignalType.ScaleIn || type == (int)SignalType.ScaleOut; }
		public float MarginDeposit { get { return trade.MarginDeposit; } }
		public float PointValue { get { return trade.PointValue; } }
		public float PosScore { get; set; }
		public float PosSize { get; set; }
		public float Price { get; set; }
		public int Reason { get; private set; }
		public float RoundLotSize { get { return trade.RoundLotSize; } }
		public string Symbol { get { return trade.Symbol; } }
		public float TickSize { get { return trade.TickSize; } }
		public int Type { get { return type; } }
	}

	public class TradeObject : Automation
	{
		internal bool IsLongTrade;
		internal int EntryBar, ExitBar = -1, LastBar;
		internal float LastPrice, Realized, Highest = float.MinValue, Lowest = float.MaxValue;
		readonly Dictionary<string, object> metrics = new Dictionary<string, object>();

		/// <summary>
		/// Records a price the position was seen at.
		/// </summary>
		internal void See(int bar, float price)
		{
			LastBar = bar;
			LastPrice = price;
			Highest = Math.Max(Highest, price);
			Lowest = Math.Min(Lowest, price);
		}

		internal float Unrealized { get { return (Current - EntryPrice) * Shares * PointValue * (IsLong ? 1 : -1); } }
		float Current { get { return IsOpen ? LastPrice : ExitPrice; } }

		public int AddCustomMetric(string title, object value) { metrics[title] = value; return 1; }
		public float GetCommission(bool includingExit) { return 0; }
		public double GetEntryValue() { return Shares * EntryPrice * PointValue; }

		/// <summary>
		/// Maximum adverse and favorable excursion, in percent of the entry price.
		/// </summary>
		public float GetMAE() { return 100 * ((IsLong ? Lowest : Highest) - EntryPrice) / EntryPrice * (IsLong ? 1 : -1); }
		public float GetMFE() { return 100 * ((IsLong ? Highest : Lowest) - EntryPrice) / EntryPrice * (IsLong ? 1 : -1); }
		public double GetPercentProfit() { return 100 * GetProfit() / GetEntryValue(); }
		public double GetPositionValue() { return Shares * Current * PointValue; }
		public float GetPrice(int bar, string field) { return BacktesterObject.PriceAt(Symbol, bar, field, field == "F" ? 1 : LastPrice); }
		public double GetProfit() { return Realized + Unrealized; }
		public int BarsInTrade { get { return (IsOpen ? LastBar : ExitBar) - EntryBar + 1; } }
		public float EntryDateTime { get { return DateOf(EntryBar); } }
		public float EntryFxRate { get { return 1; } }
		public float EntryPrice { get; internal set; }
		public float ExitDateTime { get { return IsOpen ? -1e10f : DateOf(ExitBar); } }
		public float ExitFxRate { get { return 1; } }
		public float ExitPrice { get; internal set; }
		public long Handle { get; internal set; }
		public bool IsLong { get { return IsLongTrade; } internal set { IsLongTrade = value; } }
		public bool IsOpen { get { return ExitBar < 0; } }
		public float MarginDeposit { get; internal set; }
		public double MarginLoan { get { return 0; } }
		public float PointValue { get; internal set; }
		public float RoundLotSize { get; internal set; }
		public float Score { get; internal set; }
		public float Shares { get; internal set; }
		public string Symbol { get; internal set; }
		public float TickSize { get; internal set; }
		public string FullName { get { return Symbol; } }

		/// <summary>
		/// The bar's DateNum when it is a bar of the chart, else the bar number.
		/// </summary>
		static float DateOf(int bar)
		{
			return bar >= 0 && bar < Chart.Bars.Count ? Chart.DateNum(Chart.Bars[bar].Time) : bar;
		}
	}

	public class StatsObject : Automation
	{
		readonly BacktesterObject backtester;
		readonly List<TradeObject> trades;
		readonly Dictionary<string, float> metrics;

		internal StatsObject(BacktesterObject backtester, List<TradeObject> trades, Dictionary<string, float> metrics)
		{
			this.backtester = backtester;
			this.trades = trades;
			this.metrics = new Dictionary<string, float>(metrics, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A statistic of the closed trades, or a custom metric by its title.
		/// </summary>
		public float GetValue(string metricId)
		{
			float custom;
			if (metrics.TryGetValue(metricId, out custom))
				return custom;
			List<double> profits = trades.Select(t => t.GetProfit()).ToList();
			double won = profits.Where(p => p > 0).Sum(), lost = profits.Where(p => p <= 0).Sum();
			int winners = profits.Count(p => p > 0), losers = profits.Count - winners;
			switch (metricId)
			{
				case Stats.InitialCapital: return (float)backtester.InitialEquity;
				case Stats.EndingCapital: return (float)(backtester.InitialEquity + profits.Sum());
				case Stats.NetProfit: return (float)profits.Sum();
				case Stats.NetProfitPercent: return (float)(100 * profits.Sum() / backtester.InitialEquity);
				case Stats.AllQty: return profits.Count;
				case Stats.AllAvgProfitLoss: return profits.Count == 0 ? 0 : (float)profits.Average();
				case Stats.AllAvgBarsHeld: return trades.Count == 0 ? 0 : (float)trades.Average(t => t.BarsInTrade);
				case Stats.WinnersQty: return winners;
				case Stats.WinnersPercent: return profits.Count == 0 ? 0 : 100f * winners / profits.Count;
				case Stats.WinnersTotalProfit: return (float)won;
				case Stats.WinnersAvgProfit: return winners == 0 ? 0 : (float)(won / winners);
				case Stats.LosersQty: return losers;
				case Stats.LosersPercent: return profits.Count == 0 ? 0 : 100f * losers / profits.Count;
				case Stats.LosersTotalLoss: return (float)lost;
				case Stats.LosersAvgLoss: return losers == 0 ? 0 : (float)(lost / losers);
				case Stats.ProfitFactor: return lost == 0 ? 0 : (float)(won / -lost);
				case Stats.PayoffRatio: return winners == 0 || losers == 0 || lost == 0 ? 0 : (float)((won / winners) / (-lost / losers));
				default: throw new ArgumentException("no statistic " + metricId);
			}
		}
	}

	public class MonteCarloObject : Automation
	{
		readonly double initialEquity;
		readonly List<double> profits;

		internal MonteCarloObject(double initialEquity, List<double> profits)
		{
			this.initialEquity = initialEquity;
			this.profits = profits;
		}

		/// <summary>
		/// A percentile (0 to 100) of FinalEquity or MaxDrawdown over 1000 runs that draw the
		/// closed trades' profits at random, with replacement.
		/// </summary>
		public float GetValue(string name, float percentile)
		{
			if (name != "FinalEquity" && name != "MaxDrawdown")
				throw new ArgumentException("no Monte Carlo value " + name);
			Random random = new Random(1);
			List<double> values = new List<double>();
			for (int run = 0; run < 1000; run++)
			{
				double equity = initialEquity, peak = equity, drawdown = 0;
				for (int i = 0; i < profits.Count; i++)
				{
					equity += profits[random.Next(profits.Count)];
					peak = Math.Max(peak, equity);
					drawdown = Math.Max(drawdown, peak - equity);
				}
				values.Add(name == "FinalEquity" ? equity : drawdown);
			}
			values.Sort();
			return (float)values[(int)Math.Round(Math.Max(0, Math.Min(100, percentile)) / 100 * (values.Count - 1))];
		}
	}
}
