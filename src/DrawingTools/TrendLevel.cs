/*
 * Declares TrendLevel, a PriceLevel subclass that adds no members.
 */
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class TrendLevel : PriceLevel
	{
	}
}
