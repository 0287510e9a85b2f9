namespace Lorvalor.Platform.Modules.IO.Keyboard {
	using System;
	using System.Windows.Media;

	internal static class ColorExtensions {
		/// <summary>
		/// coefficient is a fraction. 0.2 scales each channel by 0.8, so 200 becomes 160. Alpha is kept.
		/// </summary>
		public static Color Darker(this Color c, double coefficient) {
			double percLight = 1d - coefficient;
			return Color.FromArgb(c.A, SafeMultiply(percLight, c.R), SafeMultiply(percLight, c.G), SafeMultiply(percLight, c.B));
		}

		public static Color Lighter(this Color c, double coefficient) {
			// A negative coefficient makes the factor above 1: 0.2 turns 200 into 240, and results are
			// clamped at 255.
			return Darker(c, -coefficient);
		}

		public static float GetLightness(this Color c) {
			return (Math.Max(Math.Max(c.R, c.G), c.B) + Math.Min(Math.Min(c.R, c.G), c.B))/2f;
		}

		public static float GetIntensity(this Color c) {
			return (c.R + c.G + c.B)/3f;
		}

		private static byte SafeMultiply(double perc, byte b) {
			double res = perc * b;
			if (res > 255) {
				res = 255;
			}
			if (res < 0) {
				res = 0;
			}
			return (byte) res;
		}
	}
}
