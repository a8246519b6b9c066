// Stand-in for the NinjaTrader 8 drawing tools: each Draw call leaves one object on the script's
// chart under its tag, holding what was drawn. Nothing is rendered.
using System;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// The host's price-level drawing tool; drawing tools derive from it to be listed under their
	/// own name.
	/// </summary>
	public class PriceLevel
	{
	}

	public class ChartAnchor
	{
		public DateTime Time { get; set; }
		public double Price { get; set; }
	}

	public class DrawingObject
	{
		public string Kind { get; set; }
		public ChartAnchor[] Anchors { get; set; }
		public Brush Brush { get; set; }
		public Brush AreaBrush { get; set; }
		public int AreaOpacity { get; set; }
		public DashStyleHelper DashStyle { get; set; }
		public int Width { get; set; }
		public string Text { get; set; }
		public bool IsOnPricePanel { get; set; }
	}

	public static class Draw
	{
		public static void Rectangle(Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, Brush areaBrush, int areaOpacity)
		{
			Place(owner, tag, new DrawingObject { Kind = "Rectangle", Brush = brush, AreaBrush = areaBrush, AreaOpacity = areaOpacity },
				new ChartAnchor { Time = startTime, Price = startY }, new ChartAnchor { Time = endTime, Price = endY });
		}

		public static void ArrowUp(Indicator owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			Place(owner, tag, new DrawingObject { Kind = "ArrowUp", Brush = brush }, At(owner, barsAgo, y));
		}

		public static void ArrowDown(Indicator owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			Place(owner, tag, new DrawingObject { Kind = "ArrowDown", Brush = brush }, At(owner, barsAgo, y));
		}

		public static void Line(Indicator owner, string tag, bool isAutoScale, int startBarsAgo, double startY, int endBarsAgo, double endY, Brush brush, DashStyleHelper dashStyle, int width)
		{
			Place(owner, tag, new DrawingObject { Kind = "Line", Brush = brush, DashStyle = dashStyle, Width = width },
				At(owner, startBarsAgo, startY), At(owner, endBarsAgo, endY));
		}

		public static void Line(Indicator owner, string tag, int startBarsAgo, double startY, int endBarsAgo, double endY, Brush brush)
		{
			Line(owner, tag, false, startBarsAgo, startY, endBarsAgo, endY, brush, DashStyleHelper.Solid, 1);
		}

		/// <summary>
		/// Fills between two series from one bar to another; the anchors take the first series at
		/// the start and the second at the end.
		/// </summary>
		public static void Region(Indicator owner, string tag, int startBarsAgo, int endBarsAgo, Series<double> series1, Series<double> series2, Brush outlineBrush, Brush areaBrush, int areaOpacity, int displacement)
		{
			Place(owner, tag, new DrawingObject { Kind = "Region", Brush = outlineBrush, AreaBrush = areaBrush, AreaOpacity = areaOpacity },
				At(owner, startBarsAgo, series1[startBarsAgo]), At(owner, endBarsAgo, series2[endBarsAgo]));
		}

		public static void Text(Indicator owner, string tag, string text, int barsAgo, double y)
		{
			Place(owner, tag, new DrawingObject { Kind = "Text", Text = text }, At(owner, barsAgo, y));
		}

		// A negative bars-ago lies that many bars past the current one, spaced as the last two bars.
		private static ChartAnchor At(Indicator owner, int barsAgo, double price)
		{
			Series<DateTime> time = owner.Time;
			return new ChartAnchor { Time = barsAgo >= 0 ? time[barsAgo] : time[0] + (time[0] - time[1]) * -barsAgo, Price = price };
		}

		private static void Place(Indicator owner, string tag, DrawingObject drawing, params ChartAnchor[] anchors)
		{
			drawing.Anchors			= anchors;
			drawing.IsOnPricePanel	= owner.DrawOnPricePanel || owner.IsOverlay;
			owner.Chart.DrawObjects[tag] = drawing;
		}
	}
}
