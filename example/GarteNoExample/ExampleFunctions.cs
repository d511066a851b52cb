using System.Globalization;
using GarteNo.PlugIn;

namespace GarteNo.Example
{
	/// <summary>
	/// Script functions of the signature kinds: typed static, ATArgList, and (in ExampleCounter) an
	/// IndicatorBase instance method.
	/// </summary>
	public static class ExampleFunctions
	{
		/// <summary>
		/// The middle of each bar's range, computed with the host's array arithmetic.
		/// </summary>
		[ABMethod]
		public static ATArray ExampleMidPrice(ATArray high, ATArray low)
		{
			return (high + low) / 2f;
		}

		/// <summary>
		/// The ticker and the value of an array some bars before the last one.
		/// </summary>
		[ABMethod]
		[ABParameter(0, Type = ABParameterType.Array, Description = "array")]
		[ABParameter(1, Type = ABParameterType.Default, Description = "barsBack", Default = 0)]
		public static ATVar ExampleValueBack(ATArgList args)
		{
			ATArray array = args[0].GetArray();
			float value = array[array.Length - 1 - (int)args[1].GetFloat()];
			return new ATVar(AFInfo.Name() + " " + value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A short backtest on the chart's bars: buys positionSize at the first close, adds half of
		/// it at the second, sells at the last; returns what the backtester reports.
		/// </summary>
		[ABMethod]
		public static string ExampleBacktest(float positionSize)
		{
			ATArray close = ABHost.GetStockArray(StockField.Close);
			int last = close.Length - 1;
			string symbol = AFInfo.Name();
			Backtester backtester = AFTools.GetBacktesterObject();

			backtester.PreProcess();
			backtester.EnterTrade(0, symbol, true, close[0], positionSize);
			backtester.ScaleTrade(1, symbol, true, close[1], positionSize / 2);
			backtester.ExitTrade(last, symbol, close[last]);
			int signals = 0;
			for (int bar = 0; bar <= last; bar++)
				for (Signal signal = backtester.GetFirstSignal(bar); signal != null; signal = backtester.GetNextSignal(bar))
					signals++;
			Trade trade = backtester.GetFirstTrade();
			backtester.AddCustomMetric("Signals", signals);
			backtester.PostProcess();
			Stats stats = backtester.GetPerformanceStats(StatType.All);

			return string.Format(CultureInfo.InvariantCulture, "{0} signals, {1} shares at {2}, profit {3:0.##}, net profit {4:0.##}, Signals metric {5}",
				signals, trade.Shares, trade.EntryPrice, trade.GetProfit(), stats.GetValue(Stats.NetProfit), stats.GetValue("Signals"));
		}
	}

	/// <summary>
	/// The plug-in keeps one instance, so the total lasts from call to call.
	/// </summary>
	public class ExampleCounter : IndicatorBase
	{
		private float total;

		[ABMethod]
		public float ExampleCount(float step)
		{
			total += step;
			return total;
		}
	}
}
