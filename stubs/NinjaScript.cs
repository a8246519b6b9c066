// Stand-in for the NinjaTrader 8 script base: the life-cycle states, the settings the scripts set,
// plots, the bars being processed, and the host's services (CCI, MACD, sound, licence).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.NinjaScript
{
	public enum State { SetDefaults, Configure, DataLoaded, Terminated }

	public enum Calculate { OnBarClose }

	/// <summary>
	/// Marks a setting as one of the script's parameters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NinjaScriptPropertyAttribute : Attribute
	{
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	public class Indicator
	{
		internal readonly List<Bars> BarsArray = new List<Bars>();
		private readonly List<(Indicator indicator, int series)> hostedIndicators = new List<(Indicator, int)>();
		internal ChartHost Chart;
		internal string LicenseVendor;
		internal string LicenseProduct;

		[XmlIgnore]
		public State State { get; private set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public bool DisplayInDataBox { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool DrawHorizontalGridLines { get; set; }
		public bool DrawVerticalGridLines { get; set; }
		public bool PaintPriceMarkers { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public bool ArePlotsConfigurable { get; set; }

		[XmlIgnore]
		public List<Stroke> Plots { get; } = new List<Stroke>();

		/// <summary>
		/// One series per plot, kept per bar of the primary series.
		/// </summary>
		[XmlIgnore]
		public List<Series<double>> Values { get; } = new List<Series<double>>();

		/// <summary>
		/// A bar's own plot colour; null means the plot's brush.
		/// </summary>
		[XmlIgnore]
		public List<Series<Brush>> PlotBrushes { get; } = new List<Series<Brush>>();

		[XmlIgnore]
		public int BarsInProgress { get; private set; }
		public int CurrentBar { get { return Time.Data.Count - 1; } }
		public bool IsFirstTickOfBar { get { return true; } }
		public Series<double> High { get { return BarsArray[BarsInProgress].High; } }
		public Series<double> Low { get { return BarsArray[BarsInProgress].Low; } }
		public Series<double> Close { get { return BarsArray[BarsInProgress].Close; } }
		public Series<DateTime> Time { get { return BarsArray[BarsInProgress].Time; } }
		[XmlIgnore]
		public Series<double>[] Closes { get { return BarsArray.Select(bars => bars.Close).ToArray(); } }
		[XmlIgnore]
		public Instrument Instrument { get; internal set; }
		public double TickSize { get { return Instrument.MasterInstrument.TickSize; } }

		/// <summary>
		/// Reads the first plot.
		/// </summary>
		public double this[int barsAgo] { get { return Values[0][barsAgo]; } }

		protected virtual void OnStateChange()
		{
		}

		protected virtual void OnBarUpdate()
		{
		}

		protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Plots.Add(stroke);
			Values.Add(new Series<double>());
			PlotBrushes.Add(new Series<Brush>());
		}

		protected void AddDataSeries(BarsPeriodType periodType, int value)
		{
			BarsArray.Add(new Bars(periodType, value));
		}

		/// <summary>
		/// Names the licence the host must verify before the script is configured.
		/// </summary>
		protected void VendorLicense(string vendor, string product, string webSite, string email, object customCheck)
		{
			LicenseVendor	= vendor;
			LicenseProduct	= product;
		}

		protected void PlaySound(string file)
		{
			Chart.SoundsPlayed.Add(file);
		}

		protected CCI CCI(int period)
		{
			return Hosted(new CCI(period), 0);
		}

		protected MACD MACD(Series<double> input, int fast, int slow, int smooth)
		{
			return Hosted(new MACD(fast, slow, smooth), BarsArray.FindIndex(bars => bars.Close == input));
		}

		// The host's own indicators run on one of this script's series, ahead of the script.
		private T Hosted<T>(T indicator, int series) where T : Indicator
		{
			indicator.BarsArray.Add(new Bars(BarsArray[series].Type, BarsArray[series].Value));
			hostedIndicators.Add((indicator, series));
			return indicator;
		}

		internal void SetState(State state)
		{
			State = state;
			OnStateChange();
		}

		internal void Update(int series, Bar bar)
		{
			BarsArray[series].Add(bar);
			if (series == 0) {
				// A plot value not set on a bar holds the bar before's value.
				foreach (Series<double> plot in Values)
					plot.Data.Add(plot.Data.Count > 0 ? plot[0] : 0);
				foreach (Series<Brush> brushes in PlotBrushes)
					brushes.Data.Add(null);
			}
			foreach (var (indicator, input) in hostedIndicators)
				if (input == series)
					indicator.Update(0, bar);
			BarsInProgress = series;
			OnBarUpdate();
		}
	}
}
