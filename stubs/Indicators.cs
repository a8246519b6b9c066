// Stand-in for two of the NinjaTrader 8 host's own indicators, computed for real on the primary
// series of the script that asks for them.
using System;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// (typical price - its simple average over the period) / (0.015 x the mean absolute deviation
	/// from that average); fewer bars are used until the period is filled.
	/// </summary>
	public class CCI : Indicator
	{
		private readonly int period;

		public CCI(int period)
		{
			this.period = period;
			AddPlot(new Stroke(Brushes.Orange, 2), PlotStyle.Line, "CCI");
		}

		protected override void OnBarUpdate()
		{
			int count = Math.Min(period, CurrentBar + 1);
			double sum = 0;
			for (int barsAgo = 0; barsAgo < count; barsAgo++)
				sum += TypicalPrice(barsAgo);
			double average = sum / count;
			double deviation = 0;
			for (int barsAgo = 0; barsAgo < count; barsAgo++)
				deviation += Math.Abs(TypicalPrice(barsAgo) - average);
			deviation /= count;
			Values[0][0] = deviation == 0 ? 0 : (TypicalPrice(0) - average) / (0.015 * deviation);
		}

		private double TypicalPrice(int barsAgo)
		{
			return (High[barsAgo] + Low[barsAgo] + Close[barsAgo]) / 3;
		}
	}

	/// <summary>
	/// EMA(fast) - EMA(slow) of the close; Avg is the EMA(smooth) of that difference. Each average
	/// starts at its first input.
	/// </summary>
	public class MACD : Indicator
	{
		private readonly int fast;
		private readonly int slow;
		private readonly int smooth;
		private double fastAverage;
		private double slowAverage;

		public MACD(int fast, int slow, int smooth)
		{
			this.fast	= fast;
			this.slow	= slow;
			this.smooth	= smooth;
			AddPlot(new Stroke(Brushes.Green, 2), PlotStyle.Line, "MACD");
			AddPlot(new Stroke(Brushes.Orange, 2), PlotStyle.Line, "Avg");
		}

		public Series<double> Avg { get { return Values[1]; } }

		protected override void OnBarUpdate()
		{
			fastAverage	= CurrentBar == 0 ? Close[0] : Ema(fastAverage, Close[0], fast);
			slowAverage	= CurrentBar == 0 ? Close[0] : Ema(slowAverage, Close[0], slow);
			Values[0][0]	= fastAverage - slowAverage;
			Avg[0]			= CurrentBar == 0 ? Values[0][0] : Ema(Avg[1], Values[0][0], smooth);
		}

		private static double Ema(double previous, double value, int period)
		{
			return previous + 2.0 / (period + 1) * (value - previous);
		}
	}
}
