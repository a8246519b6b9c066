// Stand-in for the NinjaTrader 8 instrument of a chart: its tick size and tick rounding.
using System;

namespace NinjaTrader.Cbi
{
	public class Instrument
	{
		public Instrument(double tickSize)
		{
			MasterInstrument = new MasterInstrument(tickSize);
		}

		public MasterInstrument MasterInstrument { get; private set; }
	}

	public class MasterInstrument
	{
		public MasterInstrument(double tickSize)
		{
			TickSize = tickSize;
		}

		public double TickSize { get; private set; }

		/// <summary>
		/// Rounds to the nearest multiple of the tick size.
		/// </summary>
		public double RoundToTickSize(double value)
		{
			return Math.Round(value / TickSize, MidpointRounding.AwayFromZero) * TickSize;
		}
	}
}
