// Stand-in for the WPF colour types of System.Windows.Media, which do not exist off Windows:
// solid colour brushes and the named colours the scripts use, at their standard values.
namespace System.Windows.Media
{
	public struct Color
	{
		public byte A, R, G, B;

		public static Color FromArgb(byte a, byte r, byte g, byte b)
		{
			return new Color { A = a, R = r, G = g, B = b };
		}

		public override string ToString()
		{
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
		}
	}

	public abstract class Brush
	{
	}

	public class SolidColorBrush : Brush
	{
		public SolidColorBrush(Color color)
		{
			Color = color;
		}

		public Color Color { get; private set; }
	}

	public static class Brushes
	{
		public static readonly SolidColorBrush Green	= new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
		public static readonly SolidColorBrush Orange	= new SolidColorBrush(Color.FromArgb(255, 255, 165, 0));
		public static readonly SolidColorBrush Pink		= new SolidColorBrush(Color.FromArgb(255, 255, 192, 203));
		public static readonly SolidColorBrush Red		= new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
		public static readonly SolidColorBrush Violet	= new SolidColorBrush(Color.FromArgb(255, 238, 130, 238));
	}
}

namespace System.Windows.Media.Animation
{
	// The scripts import this namespace but call nothing in it.
	internal class Placeholder
	{
	}
}
