// Stand-in for the NinjaTrader 8 instrument of a chart: its tick size.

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
	}
}
