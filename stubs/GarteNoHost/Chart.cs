// Stand-in for the native charting host: the bars of the chart, read from a CSV file
// (date, time, open, high, low, close, volume).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GarteNoHost
{
	class Bar
	{
		public DateTime Time;
		public float Open, High, Low, Close, Volume;
	}

	static class Chart
	{
		public static List<Bar> Bars = new List<Bar>();
		public static string Ticker = "";
		public static float Id = 1;

		static readonly string[] DateFormats = { "yyyy-MM-dd", "yyyyMMdd", "MM/dd/yyyy", "yyyy/MM/dd" };
		static readonly string[] TimeFormats = { "HH:mm:ss", "HHmmss", "HH:mm" };

		/// <summary>
		/// Reads the bars of a CSV file; lines that are not bars (a header) are skipped.
		/// </summary>
		public static List<Bar> Read(string file)
		{
			List<Bar> bars = new List<Bar>();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split(',').Select(s => s.Trim()).ToArray();
				DateTime date, time;
				if (f.Length < 7 || !DateTime.TryParseExact(f[0], DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					continue;
				if (f[1].Length > 0 && DateTime.TryParseExact(f[1], TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
					date = date.Add(time.TimeOfDay);
				bars.Add(new Bar
				{
					Time = date,
					Open = float.Parse(f[2], CultureInfo.InvariantCulture),
					High = float.Parse(f[3], CultureInfo.InvariantCulture),
					Low = float.Parse(f[4], CultureInfo.InvariantCulture),
					Close = float.Parse(f[5], CultureInfo.InvariantCulture),
					Volume = float.Parse(f[6], CultureInfo.InvariantCulture),
				});
			}
			return bars.OrderBy(b => b.Time).ToList();
		}

		/// <summary>
		/// A price field by the host's field code (open, high, low, close, volume, open interest,
		/// aux 1, aux 2).
		/// </summary>
		public static IList<float> Field(int field)
		{
			switch (field)
			{
				case 0: return Bars.Select(b => b.Open).ToList();
				case 1: return Bars.Select(b => b.High).ToList();
				case 2: return Bars.Select(b => b.Low).ToList();
				case 3: return Bars.Select(b => b.Close).ToList();
				case 4: return Bars.Select(b => b.Volume).ToList();
				default: return Bars.Select(b => 0f).ToList();
			}
		}

		public static readonly string[] FieldNames = { "Open", "High", "Low", "Close", "Volume", "OpenInt", "Aux1", "Aux2" };

		/// <summary>
		/// The bar interval in seconds: the shortest step between bars.
		/// </summary>
		public static float Interval()
		{
			double seconds = 0;
			for (int i = 1; i < Bars.Count; i++)
			{
				double step = (Bars[i].Time - Bars[i - 1].Time).TotalSeconds;
				if (step > 0 && (seconds == 0 || step < seconds))
					seconds = step;
			}
			return (float)Math.Min(seconds, 86400);
		}

		public static float DateNum(DateTime t)
		{
			return (t.Year - 1900) * 10000 + t.Month * 100 + t.Day;
		}

		public static float TimeNum(DateTime t)
		{
			return t.Hour * 10000 + t.Minute * 100 + t.Second;
		}
	}
}
