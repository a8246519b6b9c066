// The start: a stand-in instrument on a Minute 5 chart, both indicators applied to it as the host
// does, and the drawing tools the scripts' assembly offers.
using System;
using System.Linq;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

ChartHost chart = new ChartHost(new Instrument(0.25), BarsPeriodType.Minute, 5);
chart.Apply(new MeldaLia());
chart.Apply(new MeldaLiaChart());
foreach (Type tool in typeof(MeldaLia).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(PriceLevel))))
	Console.WriteLine("Drawing tool: " + tool.Name);
