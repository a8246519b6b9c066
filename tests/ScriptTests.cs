using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

public class ScriptTests
{
	// Five-minute bars, each of five one-minute bars from 09:01 on, high and low 5 around the close.
	// The CCI (14) swings: bar 18 -467, 19 -233, 20 467, 21 322, 22 164, 23 52, 24 -42, 25 -122,
	// 26 -145, 27 -110, 28 -65. The MACD of the one-minute closes crosses its average up on minute
	// bar 100 (10:41), down on 114 (10:55) and up again on 138 (11:19).
	private static readonly List<Bar> Swing = Minutes(Enumerable.Repeat(100.0, 18).Concat(new[] { 99.0, 99, 105, 110, 108, 104, 100, 96, 94, 95, 97 }).ToArray());

	private static List<Bar> Minutes(params double[] closes)
	{
		// Each close gives five one-minute bars at 09:00 plus 5 × index + 1..5 minutes, so close 0
		// fills 09:01 to 09:05, which the Minute 5 build stamps 09:05; one-minute bar 5k + 4 is
		// therefore the close time of Minute 5 bar k.
		return closes.SelectMany((close, bar) => Enumerable.Range(1, 5).Select(minute =>
			new Bar(new DateTime(2026, 1, 5, 9, 0, 0).AddMinutes(5 * bar + minute), close, close + 5, close - 5, close, 1000))).ToList();
	}

	private static ChartHost Chart()
	{
		// Same instrument and primary series as Program.cs: tick size 0.25 on Minute 5.
		return new ChartHost(new Instrument(0.25), BarsPeriodType.Minute, 5);
	}

	private static ChartHost Run(Indicator script, List<Bar> minutes)
	{
		ChartHost chart = Chart();
		// Defaults come first; Run then moves the script through Configure and DataLoaded and
		// feeds it the bars.
		chart.SetDefaults(script);
		chart.Run(script, minutes);
		return chart;
	}

	[Fact]
	public void ApplyingEitherIndicatorStopsAtTheLicenceCheck()
	{
		MeldaLia meldaLia = new MeldaLia { RegularColor = Brushes.Red };
		MeldaLiaChart meldaLiaChart = new MeldaLiaChart();
		Assert.False(Chart().Apply(meldaLia));
		Assert.False(Chart().Apply(meldaLiaChart));
		Assert.Equal((State.Terminated, State.Terminated), (meldaLia.State, meldaLiaChart.State));
		// Configure would give the Weak plot the Regular Color and clear MeldaLiaChart's name.
		Assert.Same(Brushes.Orange, meldaLia.Plots[1].Brush);
		Assert.Equal("MeldaLiaChart", meldaLiaChart.Name);
	}

	[Fact]
	public void MeldaLiaHistogramFollowsTheCci()
	{
		MeldaLia script = new MeldaLia { RegularColor = Brushes.Violet };
		Run(script, Swing);
		CCI cci = new CCI(14);
		// The CCI runs on its own chart over the same minutes, giving one reference value per
		// Minute 5 bar.
		Chart().Run(cci, Swing);
		// Swing makes 29 Minute 5 bars; stopping before 27 keeps the read of barsAgo + 1 inside
		// them.
		for (int barsAgo = 0; barsAgo < 27; barsAgo++) {
			double value = cci[barsAgo];
			if (Math.Abs(value) > 100) {
				// Past ±100 Weak is clipped to ±100 and Strong takes the reading, e.g. bar 20 at
				// 467 gives Weak 100 and Strong 467.
				Assert.Equal((Math.Sign(value) * 100.0, value), (script.Weak[barsAgo], script.Strong[barsAgo]));
				bool stronger = value > 0 ? value >= script.Strong[barsAgo + 1] : value <= script.Strong[barsAgo + 1];
				// Bar 21 at 322 is below the 467 before it, so it takes the weakening colour; bar
				// 20 at 467 is above bar 19's -233 and takes the high-energy colour.
				Assert.Same(stronger ? script.HighEnergyColor : script.WeakeningColor, script.PlotBrushes[0][barsAgo]);
			}
			else {
				// Strong holds its last extreme reading.
				Assert.Equal((value, script.Strong[barsAgo + 1]), (script.Weak[barsAgo], script.Strong[barsAgo]));
				Assert.Null(script.PlotBrushes[0][barsAgo]);
			}
		}
		Assert.Same(Brushes.Violet, script.Plots[1].Brush);
	}

	[Fact]
	public void MeldaLiaZonesMarkWeakeningAndReversal()
	{
		MeldaLia script = new MeldaLia { ZoneOfInterest = true, ZoneOpacity = 40 };
		ChartHost chart = Run(script, Swing);
		// Bar 21 (high 115, low 105) falls from 467 to 322: 25% to 40% of the range down from the high.
		DrawingObject weakening = chart.DrawObjects["Trig21"];
		Assert.Equal(("Rectangle", true, 40), (weakening.Kind, weakening.IsOnPricePanel, weakening.AreaOpacity));
		Assert.Same(script.ZoneWeakeningColor, weakening.AreaBrush);
		// The range is 10, so 112.5 = 115 - 0.25 × 10 and 111 = 115 - 0.4 × 10.
		Assert.Equal(new[] { 112.5, 111 }, weakening.Anchors.Select(anchor => anchor.Price));
		// The rectangle runs from the close time of Minute 5 bar 20 to that of bar 21.
		Assert.Equal(new[] { Swing[104].Time, Swing[109].Time }, weakening.Anchors.Select(anchor => anchor.Time));
		// Bar 23 is the first back between 0 and 100 after high energy; bar 24 draws none.
		DrawingObject reversal = chart.DrawObjects["Trig23"];
		Assert.Equal((script.ZoneReversalColor, 40), (reversal.AreaBrush, reversal.AreaOpacity));
		// Bar 23 closes at 104, so its high is 109 and its low 99: 106.5 = 109 - 2.5 and 105 = 109
		// - 4.
		Assert.Equal(new[] { 106.5, 105 }, reversal.Anchors.Select(anchor => anchor.Price));
		Assert.False(chart.DrawObjects.ContainsKey("Trig24"));

		// Without ZoneOfInterest set, no Trig tag is drawn.
		Assert.DoesNotContain(Run(new MeldaLia(), Swing).DrawObjects.Keys, tag => tag.StartsWith("Trig"));
	}

	[Fact]
	public void MeldaLiaMarksEachMacdTransitionOnce()
	{
		MeldaLia script = new MeldaLia { DisplayTransition = true, PlayTransitionSound = true, sTransitionSound = "alert.wav", TransitionLineThickness = 2, TransitionLineStlye = DashStyleHelper.Dash };
		ChartHost chart = Run(script, Swing);
		// Each cross shows on its own one-minute bar, two of them inside the Minute 5 bars 20 and 22.
		Assert.Equal(new[] { "aUp100", "aUp114", "aUp138" }, chart.DrawObjects.Where(drawing => drawing.Value.Kind.StartsWith("Arrow")).Select(drawing => drawing.Key).OrderBy(tag => tag));
		DrawingObject up = chart.DrawObjects["aUp100"];
		DrawingObject down = chart.DrawObjects["aUp114"];
		Assert.Equal(("ArrowUp", Swing[100].Low, true), (up.Kind, up.Anchors[0].Price, up.IsOnPricePanel));
		Assert.Equal(("ArrowDown", Swing[114].High), (down.Kind, down.Anchors[0].Price));
		Assert.Same(script.TransitionUpColor, up.Brush);
		Assert.Same(script.TransitionDownColor, down.Brush);
		// The line of the cross on minute bar 100 stays flat at 105 and ends five one-minute bars
		// later.
		DrawingObject line = chart.DrawObjects["aUp2100"];
		Assert.Equal(new[] { 105.0, 105 }, line.Anchors.Select(anchor => anchor.Price));
		Assert.Equal(new[] { Swing[100].Time, Swing[105].Time }, line.Anchors.Select(anchor => anchor.Time));
		Assert.Equal((DashStyleHelper.Dash, 2), (line.DashStyle, line.Width));
		// One sound per transition, three in all.
		Assert.Equal(new[] { "alert.wav", "alert.wav", "alert.wav" }, chart.SoundsPlayed);

		// A file name alone plays nothing while PlayTransitionSound is left off.
		Assert.Empty(Run(new MeldaLia { DisplayTransition = true, sTransitionSound = "alert.wav" }, Swing).SoundsPlayed);
	}

	[Fact]
	public void MeldaLiaChartDrawsBandsFromTheBarRange()
	{
		MeldaLiaChart script = new MeldaLiaChart { UpperBandColor = Brushes.Violet, LowerBandColor = Brushes.Pink, LineThickness = 3 };
		// Every one-minute bar here has high 110 and low 100, so each Minute 5 bar has a range of
		// 10.
		ChartHost chart = Run(script, Minutes(105, 105, 105));
		Assert.Equal(109, script.UBT[0], 9);
		Assert.Equal(108.2, script.UBL[0], 9);
		Assert.Equal(101, script.LBL[0], 9);
		Assert.Equal(101.8, script.LBT[0], 9);
		string[] tags = { "UB", "LB", "l1", "l2", "l3", "tics", "tics1" };
		Assert.Equal(new[] { "Region", "Region", "Line", "Line", "Line", "Text", "Text" }, tags.Select(tag => chart.DrawObjects[tag].Kind));
		Assert.Equal((Brushes.Violet, 30), (chart.DrawObjects["UB"].AreaBrush, chart.DrawObjects["UB"].AreaOpacity));
		Assert.Same(Brushes.Pink, chart.DrawObjects["LB"].AreaBrush);
		Assert.Equal(new[] { 109, 101, 105.0 }, tags.Skip(2).Take(3).Select(tag => chart.DrawObjects[tag].Anchors[0].Price));
		Assert.Equal(new[] { "16", "6" }, tags.Skip(5).Select(tag => chart.DrawObjects[tag].Text));
		Assert.Equal(new Brush[] { Brushes.Violet, Brushes.Violet, Brushes.Pink, Brushes.Pink }, script.Plots.Select(plot => plot.Brush));
		Assert.All(script.Plots, plot => Assert.Equal(3, plot.Width));
	}

	[Fact]
	public void SettingsComeBackFromASaveAndLoad()
	{
		AssertSavedAndLoaded(new MeldaLia { RegularColor = Brushes.Red, HighEnergyColor = Brushes.Pink, WeakeningColor = Brushes.Violet, ZoneOfInterest = true,
			ZoneWeakeningColor = Brushes.Green, ZoneReversalColor = Brushes.Red, ZoneOpacity = 40, DisplayTransition = true, PlayTransitionSound = true,
			TransitionUpColor = Brushes.Orange, TransitionDownColor = Brushes.Green, TransitionLineThickness = 3, TransitionLineStlye = DashStyleHelper.Dash, sTransitionSound = "alert.wav" });
		AssertSavedAndLoaded(new MeldaLiaChart { UpperBandColor = Brushes.Pink, LowerBandColor = Brushes.Violet, LineThickness = 4, Volume = 800, ZoneOpacity = 50, RangePercent1 = 0.2, RangePercent2 = 0.3 });
	}

	private static void AssertSavedAndLoaded<T>(T saved)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringWriter text = new StringWriter();
		serializer.Serialize(text, saved);
		object loaded = serializer.Deserialize(new StringReader(text.ToString()));
		// Only writable properties declared on the script's own type are compared, so base
		// settings are not checked.
		foreach (PropertyInfo setting in typeof(T).GetProperties().Where(property => property.CanWrite && property.DeclaringType == typeof(T))) {
			object value = setting.GetValue(saved);
			object loadedValue = setting.GetValue(loaded);
			// A loaded brush is a new object, so brushes are compared by colour.
			Assert.Equal(value is SolidColorBrush brush ? brush.Color : value, loadedValue is SolidColorBrush loadedBrush ? loadedBrush.Color : loadedValue);
		}
	}
}
