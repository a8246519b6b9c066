// Stand-in for the NinjaTrader 8 host program around a chart: it applies scripts, asks the
// licence server, builds the bars and moves each script through its states and bar updates.
using System;
using System.Collections.Generic;
using System.Linq;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.Gui.Chart
{
	public class ChartHost
	{
		private readonly Instrument instrument;
		private readonly BarsPeriodType periodType;
		private readonly int periodValue;

		public ChartHost(Instrument instrument, BarsPeriodType periodType, int periodValue)
		{
			this.instrument		= instrument;
			this.periodType		= periodType;
			this.periodValue	= periodValue;
		}

		public Dictionary<string, DrawingObject> DrawObjects { get; } = new Dictionary<string, DrawingObject>();

		/// <summary>
		/// The sound device stand-in: every file played, in order.
		/// </summary>
		public List<string> SoundsPlayed { get; } = new List<string>();

		/// <summary>
		/// Gives a script its defaults on this chart, as the host does before showing its settings.
		/// </summary>
		public void SetDefaults(Indicator script)
		{
			script.Chart		= this;
			script.Instrument	= instrument;
			script.SetState(State.SetDefaults);
		}

		/// <summary>
		/// Applies a script as the host does: its defaults, then the licence check it asked for. On
		/// refusal the host says so and ends the script before it is configured.
		/// </summary>
		public bool Apply(Indicator script)
		{
			SetDefaults(script);
			if (script.LicenseVendor != null && !LicenseServer.Verify(script.LicenseVendor, script.LicenseProduct)) {
				Console.WriteLine("{0}: no valid licence for product '{1}' of vendor '{2}'; the script is ended.", script.Name, script.LicenseProduct, script.LicenseVendor);
				script.SetState(State.Terminated);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs a script from Configure on over the bars built from one-minute bars: each bar of
		/// every series in time order, the primary series first on equal times.
		/// </summary>
		public void Run(Indicator script, IList<Bar> minutes)
		{
			script.Chart		= this;
			script.Instrument	= instrument;
			script.BarsArray.Add(new Bars(periodType, periodValue));
			script.SetState(State.Configure);
			script.SetState(State.DataLoaded);
			var updates = script.BarsArray.SelectMany((bars, series) => bars.Build(minutes).Select(bar => (bar, series)))
				.OrderBy(update => update.bar.Time).ThenBy(update => update.series).ToList();
			foreach (var (bar, series) in updates)
				script.Update(series, bar);
			script.SetState(State.Terminated);
		}
	}

	/// <summary>
	/// The licence server stand-in: it can be reached by no key, so it refuses every licence.
	/// </summary>
	internal static class LicenseServer
	{
		internal static bool Verify(string vendor, string product)
		{
			return false;
		}
	}
}
