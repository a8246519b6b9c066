// Stand-in for the NinjaTrader 8 data types: bar periods, per-bar series, and the bars the host
// builds from the one-minute bars it is fed.
using System;
using System.Collections.Generic;

namespace NinjaTrader.Data
{
	public enum BarsPeriodType { Minute, Volume }

	/// <summary>
	/// One bar, stamped with its closing time.
	/// </summary>
	public record Bar(DateTime Time, double Open, double High, double Low, double Close, long Volume);

	/// <summary>
	/// Holds one value per bar; an index counts bars back from the current one.
	/// </summary>
	public class Series<T>
	{
		internal readonly List<T> Data = new List<T>();

		public T this[int barsAgo]
		{
			get { return Data[Data.Count - 1 - barsAgo]; }
			set { Data[Data.Count - 1 - barsAgo] = value; }
		}
	}

	/// <summary>
	/// One series of bars of a period; its price series grow as the host processes each bar.
	/// </summary>
	internal class Bars
	{
		internal readonly BarsPeriodType Type;
		internal readonly int Value;
		internal readonly Series<double> High	= new Series<double>();
		internal readonly Series<double> Low	= new Series<double>();
		internal readonly Series<double> Close	= new Series<double>();
		internal readonly Series<DateTime> Time	= new Series<DateTime>();

		internal Bars(BarsPeriodType type, int value)
		{
			Type	= type;
			Value	= value;
		}

		internal void Add(Bar bar)
		{
			High.Data.Add(bar.High);
			Low.Data.Add(bar.Low);
			Close.Data.Add(bar.Close);
			Time.Data.Add(bar.Time);
		}

		/// <summary>
		/// Builds this period's bars from one-minute bars: Minute n bars close at each multiple of
		/// n minutes, Volume n bars close once their volume reaches n.
		/// </summary>
		internal List<Bar> Build(IEnumerable<Bar> minutes)
		{
			List<Bar> bars = new List<Bar>();
			long span = TimeSpan.FromMinutes(Value).Ticks;
			foreach (Bar minute in minutes) {
				Bar last = bars.Count > 0 ? bars[bars.Count - 1] : null;
				DateTime close = Type == BarsPeriodType.Minute ? new DateTime((minute.Time.Ticks + span - 1) / span * span) : minute.Time;
				bool open = last != null && (Type == BarsPeriodType.Minute ? last.Time == close : last.Volume < Value);
				if (open)
					bars[bars.Count - 1] = last with { Time = close, High = Math.Max(last.High, minute.High), Low = Math.Min(last.Low, minute.Low), Close = minute.Close, Volume = last.Volume + minute.Volume };
				else
					bars.Add(minute with { Time = close });
			}
			return bars;
		}
	}
}
