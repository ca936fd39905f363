using System;

namespace ZenvaTix.Plugins
{
	/// <summary>
	/// Fractal sums of smooth 2D gradient noise, one octave at each lacunarity step.
	/// </summary>
	public class FractalNoise
	{
		private readonly float[] _Weights;

		private readonly float _Lacunarity;

		private readonly float _Octaves;

		/// <summary>
		/// h sets how fast the octaves fade: octave i weighs lacunarity to the power -i * h.
		/// </summary>
		public FractalNoise(float h, float lacunarity, float octaves)
		{
			_Lacunarity = lacunarity;
			_Octaves = octaves;
			_Weights = new float[(int)octaves + 1];
			for (int i = 0; i < _Weights.Length; i++)
			{
				_Weights[i] = (float)Math.Pow(lacunarity, -i * h);
			}
		}

		/// <summary>
		/// Each octave adds in proportion to the ones before it, so the rough parts stay rough
		/// and the smooth parts smooth; the sum is squashed into -1..1.
		/// </summary>
		public float HybridMultifractal(float x, float y, float offset)
		{
			var result = (Noise(x, y) + offset) * _Weights[0];
			var weight = result;
			var octaves = (int)_Octaves;
			for (int i = 1; i < octaves; i++)
			{
				x *= _Lacunarity;
				y *= _Lacunarity;
				weight = Math.Min(weight, 1f);
				var signal = (Noise(x, y) + offset) * _Weights[i];
				result += weight * signal;
				weight *= signal;
			}
			// The fraction of the last octave still counts.
			var remainder = _Octaves - octaves;
			if (remainder > 0)
			{
				result += remainder * Noise(x * _Lacunarity, y * _Lacunarity) * _Weights[octaves];
			}
			return (float)Math.Tanh(result);
		}

		/// <summary>
		/// Gradient noise: a pseudo-random unit gradient at each lattice point, blended with a
		/// quintic fade, so it is smooth and 0 on the lattice points.
		/// </summary>
		private static float Noise(float x, float y)
		{
			var x0 = (int)Math.Floor(x);
			var y0 = (int)Math.Floor(y);
			var fx = x - x0;
			var fy = y - y0;
			var u = Fade(fx);
			var v = Fade(fy);
			var bottom = Lerp(Dot(x0, y0, fx, fy), Dot(x0 + 1, y0, fx - 1, fy), u);
			var top = Lerp(Dot(x0, y0 + 1, fx, fy - 1), Dot(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
			return Lerp(bottom, top, v);
		}

		private static float Dot(int ix, int iy, float dx, float dy)
		{
			unchecked
			{
				var hash = (uint)(ix * 73856093) ^ (uint)(iy * 19349663);
				hash = (hash ^ (hash >> 13)) * 1274126177u;
				hash ^= hash >> 16;
				var angle = hash / (double)uint.MaxValue * 2 * Math.PI;
				return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
			}
		}

		private static float Fade(float t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		private static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}
	}
}
