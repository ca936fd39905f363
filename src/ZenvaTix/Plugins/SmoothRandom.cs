using UnityEngine;

namespace ZenvaTix.Plugins
{
    /// <summary>
    /// Allow Get pseudo-random, but smoth values over time.
    /// Get value and rotation for the camera and others.
    /// </summary>
    public class SmoothRandom
	{
		private static FractalNoise s_Noise;

        /// <summary>
        /// Get vector3 value in range (-1, 1), depanding on coeff. - Time.time
        /// </summary>
        /// <param name="speed">Speed of change value and rotation.\n
        /// speed = 0 - no change, \n
        /// speed = 1 - normal change.</param>
        /// <returns>Vector3 value in range (-1, 1).</returns>
        public static Vector3 GetVector3(float speed)
		{
			// Speed 0 freezes the value; the 0.01 factor slows the drift.
			var t = Time.time * 0.01f * speed;
			// Each axis uses a different second argument so the three components vary
			// independently.
			return new Vector3(SmoothRandom.Get().HybridMultifractal(t, 15.73f, 0.58f), 
			                   SmoothRandom.Get().HybridMultifractal(t, 63.94f, 0.58f), 
			                   SmoothRandom.Get().HybridMultifractal(t, 0.2f, 0.58f));
		}   

        /// <summary>
        /// Return value in range <-1, 1>.
        /// </summary>
        public static float Get(float speed)
        {
            var t = Time.time * 0.01f * speed;
            // The extra 0.01 makes this vary 100 times slower than GetVector3 at the same speed.
            return SmoothRandom.Get().HybridMultifractal(t * 0.01f, 15.7f, 0.65f);
        }

        /// <summary>
        /// One noise instance, created on first use and shared by all callers.
        /// </summary>
        private static FractalNoise Get()
		{
			if (s_Noise == null)
				s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
			return s_Noise; 
		}		
	}
}
