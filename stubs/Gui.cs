// Stand-in for the NinjaTrader 8 user-interface types the scripts name: plot strokes and styles,
// dash styles, brush text for saved settings, the property-grid attributes and resources.
using System;
using System.Windows.Media;

namespace NinjaTrader.Gui
{
	public class Stroke
	{
		public Stroke(Brush brush, int width)
		{
			Brush = brush;
			Width = width;
		}

		public Brush Brush { get; set; }
		public int Width { get; set; }
	}

	public enum PlotStyle { Bar, Line, Square }

	public enum DashStyleHelper { Solid, Dash, Dot }

	/// <summary>
	/// Brushes cannot be saved by the XmlSerializer, so settings carry them as "#AARRGGBB" text.
	/// </summary>
	public static class Serialize
	{
		public static string BrushToString(Brush brush)
		{
			return ((SolidColorBrush)brush).Color.ToString();
		}

		public static Brush StringToBrush(string text)
		{
			uint argb = Convert.ToUInt32(text.Substring(1), 16);
			return new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
		}
	}

	/// <summary>
	/// Names the editor the property grid shows for a setting; nothing is shown here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyEditorAttribute : Attribute
	{
		public PropertyEditorAttribute(string editor)
		{
			Editor = editor;
		}

		public string Editor { get; private set; }
		public string Filter { get; set; }
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification { Right }
}

namespace NinjaTrader.Gui.SuperDom
{
	// The scripts import this namespace but call nothing in it.
	internal class Placeholder
	{
	}
}

namespace NinjaTrader.Gui.Tools
{
	// The scripts import this namespace but call nothing in it.
	internal class Placeholder
	{
	}
}

namespace NinjaTrader.Core.FloatingPoint
{
	// The scripts import this namespace but call nothing in it.
	internal class Placeholder
	{
	}
}

namespace NinjaTrader.Custom
{
	/// <summary>
	/// Resource type of the scripts' Display attributes; the display names are used as they are.
	/// </summary>
	public static class Resource
	{
	}
}
