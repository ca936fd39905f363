/*
 * Maps a linear progress in 0..1 to an eased one: EasingExtensions turns an Easing value into one
 * of the functions in EasingFunctions, which Clip.UpdateValue calls on each update. Every function
 * here maps 0 to 0 and 1 to 1, up to float rounding. Back and Elastic leave 0..1 in between, while
 * Bounce stays inside it.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    using System;

    public static class EasingExtensions
    {
        /// <summary>
        /// The order is the contract with the Easing enum: Linear, then In, Out and InOut for each
        /// family. Function indexes this array by the enum's integer value, so inserting or
        /// reordering entries changes which curve each enum value picks.
        /// </summary>
        public static Func<float, float>[] Functions = new Func<float, float>[]
        {
            EasingFunctions.Linear,
            EasingFunctions.Quadratic.In,
            EasingFunctions.Quadratic.Out,
            EasingFunctions.Quadratic.InOut,
            EasingFunctions.Cubic.In,
            EasingFunctions.Cubic.Out,
            EasingFunctions.Cubic.InOut,
            EasingFunctions.Quartic.In,
            EasingFunctions.Quartic.Out,
            EasingFunctions.Quartic.InOut,
            EasingFunctions.Quintic.In,
            EasingFunctions.Quintic.Out,
            EasingFunctions.Quintic.InOut,
            EasingFunctions.Sine.In,
            EasingFunctions.Sine.Out,
            EasingFunctions.Sine.InOut,
            EasingFunctions.Exponential.In,
            EasingFunctions.Exponential.Out,
            EasingFunctions.Exponential.InOut,
            EasingFunctions.Circular.In,
            EasingFunctions.Circular.Out,
            EasingFunctions.Circular.InOut,
            EasingFunctions.Elastic.In,
            EasingFunctions.Elastic.Out,
            EasingFunctions.Elastic.InOut,
            EasingFunctions.Back.In,
            EasingFunctions.Back.Out,
            EasingFunctions.Back.InOut,
            EasingFunctions.Bounce.In,
            EasingFunctions.Bounce.Out,
            EasingFunctions.Bounce.InOut
        };

        /// <summary>
        /// An enum value outside the array's range throws IndexOutOfRangeException.
        /// </summary>
        public static Func<float, float> Function(this Easing visualEasing) => Functions[(int)visualEasing];
    }

    public static class EasingFunctions
    {
        public static float Linear(float progress) => progress;

        public static class Quadratic
        {
            public static float In(float progress) => progress * progress;
            public static float Out(float progress) => progress * (2 - progress);

            /// <summary>
            /// Doubling makes each half run over 0..2: the first half is a scaled In, the second a
            /// mirrored Out. For example 0.75 becomes 1.5, then 0.5 after the decrement, giving
            /// -0.5 * (0.5 * -1.5 - 1) = 0.875.
            /// </summary>
            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return 0.5f * progress * progress;
                return -0.5f * (--progress * (progress - 2) - 1);
            }
        }

        public static class Cubic
        {
            public static float In(float progress) => progress * progress * progress;

            public static float Out(float progress)
            {
                // The pre-decrement runs before the other factors are read, so every factor is
                // progress - 1: 0.5 gives (-0.5)^3 + 1 = 0.875.
                return --progress * progress * progress + 1;
            }

            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return 0.5f * progress * progress * progress;
                // The compound assignment shifts progress into -1..0 before the other factors are
                // read: 1.5 becomes -0.5, giving 0.5 * (-0.125 + 2) = 0.9375.
                return 0.5f * ((progress -= 2) * progress * progress + 2);
            }
        }

        public static class Quartic
        {
            public static float In(float progress) => progress * progress * progress * progress;

            public static float Out(float progress)
            {
                // Gives 1 minus (progress - 1)^4; 0.5 gives 1 - 0.0625 = 0.9375.
                return 1 - (--progress * progress * progress * progress);
            }

            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return 0.5f * progress * progress * progress * progress;
                // 0.75 doubles to 1.5 and shifts to -0.5, so the result is -0.5 * (0.0625 - 2) =
                // 0.96875.
                return -0.5f * ((progress -= 2) * progress * progress * progress - 2);
            }
        }

        public static class Quintic
        {
            public static float In(float progress) => progress * progress * progress * progress * progress;

            public static float Out(float progress)
            {
                // The odd power keeps the shifted term negative below 1: 0.5 gives -0.03125 + 1 =
                // 0.96875.
                return --progress * progress * progress * progress * progress + 1;
            }

            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return 0.5f * progress * progress * progress * progress * progress;
                return 0.5f * ((progress -= 2) * progress * progress * progress * progress + 2);
            }
        }

        public static class Sine
        {
            /// <summary>
            /// A quarter turn, so In and Out each cover a quarter wave over 0..1: In(0.5) = 1 -
            /// cos(π/4) ≈ 0.293, and Out(0.5) ≈ 0.707.
            /// </summary>
            private const double PI_OVER_2 = Math.PI * 0.5;

            public static float In(float progress) => 1 - (float)Math.Cos(progress * PI_OVER_2);
            public static float Out(float progress) => (float)Math.Sin(progress * PI_OVER_2);
            /// <summary>
            /// Half a cosine wave, so 0.5 maps to 0.5.
            /// </summary>
            public static float InOut(float progress) => 0.5f * (1 - (float)Math.Cos(Math.PI * progress));
        }

        public static class Exponential
        {
            /// <summary>
            /// 1024^(p - 1) equals 2^(10(p - 1)), which is 1/1024 rather than 0 at p = 0, hence the
            /// explicit zero.
            /// </summary>
            public static float In(float progress) => progress == 0 ? 0 : (float)Math.Pow(1024f, progress - 1);

            /// <summary>
            /// Without the guard, 1 would give 1 - 1/1024 instead of exactly 1.
            /// </summary>
            public static float Out(float progress) => progress == 1f ? 1f : 1 - (float)Math.Pow(2, -10 * progress);

            public static float InOut(float progress)
            {
                // The ends are pinned for the same reason as in In and Out. At 0.5 the doubled
                // value is 1, which takes the second branch and gives 0.5 * (-1 + 2) = 0.5.
                if (progress == 0f) return 0f;
                if (progress == 1f) return 1f;
                progress *= 2;
                if (progress < 1f) return (float)(0.5 * Math.Pow(1024, progress - 1));
                return (float)(0.5 * (-Math.Pow(2, -10 * (progress - 1)) + 2));
            }
        }

        public static class Circular
        {
            /// <summary>
            /// Quarter-circle arcs; for progress in 0..1 the square-root argument stays between 0
            /// and 1. In(0.5) = 1 - √0.75 ≈ 0.134.
            /// </summary>
            public static float In(float progress) => 1 - (float)Math.Sqrt(1 - progress * progress);

            /// <summary>
            /// The decrement puts (progress - 1) squared under the root: 0.5 gives √0.75 ≈ 0.866.
            /// </summary>
            public static float Out(float progress) => (float)Math.Sqrt(1f - (--progress) * progress);

            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return (float)(-0.5 * (Math.Sqrt(1 - progress * progress) - 1));
                // The compound assignment shifts the second half into -1..0 before squaring, so
                // the arc ends at 0.5 * (1 + 1) = 1.
                return (float)(0.5 * (Math.Sqrt(1 - (progress -= 2) * progress) + 1));
            }
        }

        public static class Elastic
        {
            /// <summary>
            /// A and P feed the amplitude and the period in progress units. Because A is below 1,
            /// each function below raises the amplitude to 1 and uses a shift of P / 4 = 0.1.
            /// </summary>
            private const double A = 0.1;
            private const double P = 0.4;

            public static float In(float progress)
            {
                if (progress == 0f) return 0f;
                if (progress == 1f) return 1f;
                double shift;
                double amplitude = A;
                double period = P;

                if (amplitude < 1)
                {
                    amplitude = 1;
                    shift = period / 4;
                }
                else
                {
                    shift = period * Math.Asin(1 / amplitude) / (2 * Math.PI);
                }

                // After the decrement, the exponent 10 * (progress - 1) makes the swing grow
                // toward the end. The leading minus and the 0.1 shift make the limit at 1 equal
                // -sin(-0.1 * 2π / 0.4) = -sin(-π/2) = 1.
                return (float)-(amplitude * Math.Pow(2, 10 * (--progress)) * Math.Sin((progress - shift) * (2 * Math.PI) / period));
            }

            public static float Out(float progress)
            {
                if (progress == 0f) return 0f;
                if (progress == 1f) return 1f;
                double shift;
                double amplitude = A;
                double period = P;

                if (amplitude < 1)
                {
                    amplitude = 1;
                    shift = period / 4;
                }
                else
                {
                    shift = period * Math.Asin(1 / amplitude) / (2 * Math.PI);
                }

                // A decaying swing that settles on 1. At 0.5, sin(0.4 * 2π / 0.4) = sin(2π) ≈ 0,
                // so the result is about 1.
                return (float)(amplitude * Math.Pow(2, -10 * progress) * Math.Sin((progress - shift) * (2 * Math.PI) / period) + 1);
            }

            public static float InOut(float progress)
            {
                if (progress == 0f) return 0f;
                if (progress == 1f) return 1f;
                double shift;
                double amplitude = A;
                double period = P;

                if (amplitude < 1)
                {
                    amplitude = 1;
                    shift = period / 4;
                }
                else
                {
                    shift = period * Math.Asin(1 / amplitude) / (2 * Math.PI);
                }

                // Doubling splits the curve into a growing half below 1 and a decaying half above
                // it, each scaled by 0.5. The decrement in each branch centres the exponent on the
                // midpoint.
                progress *= 2;
                if (progress < 1) return (float)(-0.5 * (amplitude * Math.Pow(2, 10 * (--progress)) * Math.Sin((progress - shift) * (2 * Math.PI) / period)));
                return (float)(amplitude * Math.Pow(2, -10 * (--progress)) * Math.Sin((progress - shift) * (2 * Math.PI) / period) * 0.5 + 1);
            }
        }

        public static class Back
        {
            /// <summary>
            /// BACK_S sets how far In dips below 0 and Out rises above 1; InOut uses the larger
            /// BACK_S_2 for each half.
            /// </summary>
            private const float BACK_S = 1.70158f;
            private const float BACK_S_2 = 2.5949094f;

            /// <summary>
            /// In(0.5) = 0.25 * (2.70158 * 0.5 - 1.70158) ≈ -0.088, which is below the start.
            /// </summary>
            public static float In(float progress) => progress * progress * ((BACK_S + 1f) * progress - BACK_S);

            /// <summary>
            /// The mirror of In: Out(0.5) ≈ 1.088, which is past the end.
            /// </summary>
            public static float Out(float progress) => --progress * progress * ((BACK_S + 1f) * progress + BACK_S) + 1f;

            public static float InOut(float progress)
            {
                progress *= 2;
                if (progress < 1) return 0.5f * (progress * progress * ((BACK_S_2 + 1f) * progress - BACK_S_2));
                return 0.5f * ((progress -= 2) * progress * ((BACK_S_2 + 1f) * progress + BACK_S_2) + 2f);
            }
        }

        public static class Bounce
        {
            /// <summary>
            /// Out is four parabola arcs split at 1/2.75, 2/2.75 and 2.5/2.75. BASE equals 2.75²,
            /// so the first arc reaches exactly 1 at STEP_1.
            /// </summary>
            private const float STEP_1 = 1f / 2.75f;
            private const float STEP_2 = 2f / 2.75f;
            private const float STEP_3 = 2.5f / 2.75f;

            private const float BASE = 7.5625f;

            /// <summary>
            /// Each later arc is centred on a SUBTRACTION value, bottoms out there at the matching
            /// ADDITION height, and meets 1 at both of its ends. For example, the second arc has
            /// 7.5625 * (0.5 / 2.75)² = 0.25, and 0.25 + 0.75 = 1.
            /// </summary>
            private const float SUBTRACTION_1 = 1.5f / 2.75f;
            private const float SUBTRACTION_2 = 2.25f / 2.75f;
            private const float SUBTRACTION_3 = 2.625f / 2.75f;

            private const float ADDITION_1 = 0.75f;
            private const float ADDITION_2 = 0.9375f;
            private const float ADDITION_3 = 0.984375f;

            /// <summary>
            /// Mirrors Out in both axes, so bounces happen at the start instead of the end.
            /// </summary>
            public static float In(float progress) => 1 - Out(1 - progress);

            public static float Out(float progress)
            {
                if (progress < STEP_1)
                {
                    return BASE * progress * progress;
                }

                if (progress < STEP_2)
                {
                    return BASE * (progress -= SUBTRACTION_1) * progress + ADDITION_1;
                }

                if (progress < STEP_3)
                {
                    return BASE * (progress -= SUBTRACTION_2) * progress + ADDITION_2;
                }

                return BASE * (progress -= SUBTRACTION_3) * progress + ADDITION_3;
            }

            public static float InOut(float progress)
            {
                // Each half runs a full bounce over the doubled range, scaled by 0.5; the first
                // half is mirrored so that it rises from 0 to 0.5.
                if (progress < 0.5f) return (1 - Out(1 - progress * 2)) * 0.5f;
                return Out(progress * 2 - 1) * 0.5f + 0.5f;
            }
        }
    }
}
