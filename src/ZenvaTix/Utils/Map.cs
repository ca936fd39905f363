/*
 * Stores a width-by-height grid in one row-major array, read flat or by (x, y). Growing never
 * edits an array in place: ExpandIfOutOfBounds swaps in a larger map through ref and Resize
 * returns a new one, so added cells hold default(T). Struct copies share one array until one is
 * replaced.
 */
using System;

namespace ZenvaTix.Utils
{
    public struct Map<T>
    {
        public readonly int Width;
        public readonly int Height;
        public readonly int Length;
        readonly T[] _Data;

        public Map(int width, int height)
        {
            Width = width; 
            Height = height;
            Length = width * height;
            _Data = new T[Length];
        }
        /// <summary>
        /// Keeps the caller's array without copying; a length other than width * height throws
        /// ArgumentException.
        /// </summary>
        public Map(int width, int height, T[] data)
        {
            if (data.Length != width * height)
            {
                throw new ArgumentException();
            }
            Width = width; 
            Height = height;
            Length = width * height;
            _Data = data;
        }

        public T this[int index]
        {
            get { return _Data[index]; }
            set { _Data[index] = value; }
        }
        /// <summary>
        /// x is not checked against Width: with Width 4, (1, 2) is index 9, and (5, 0) lands on
        /// index 5, cell (1, 1).
        /// </summary>
        public T this[int x, int y]
        {
            get { return _Data[x + y * Width]; }
            set { _Data[x + y * Width] = value; }
        }

        public static Map<T> Empty()
        {
            return new Map<T>(0, 0);
        }

        /// <summary>
        /// Grows just enough to hold (x, y), reporting signed growth per axis; negative adds space
        /// before index 0 and shifts old cells, positive appends, zero on both leaves the map
        /// untouched. With Width 3, x = -2 gives xGrowth -2 and Width 5, old column 0 moving to 2;
        /// x = 5 gives xGrowth 3, Width 6.
        /// </summary>
        public static void ExpandIfOutOfBounds(ref Map<T> map, int x, int y, out int xGrowth, out int yGrowth)
        {
            if (x < 0)
            {
                xGrowth = x;
                x = 0;
            }
            else if (x >= map.Width)
            {
                xGrowth = x - map.Width + 1;
            }
            else
            {
                xGrowth = 0;
            }

            if (y < 0)
            {
                yGrowth = y;
                y = 0;
            }
            else if (y >= map.Height)
            {
                yGrowth = y - map.Height + 1;
            }
            else
            {
                yGrowth = 0;
            }

            var absXGrowth = Math.Abs(xGrowth);
            var absYGrowth = Math.Abs(yGrowth);

            if (absXGrowth != 0 || absYGrowth != 0)
            {
                var expandedMap = new Map<T>(map.Width + absXGrowth, map.Height + absYGrowth);
                for (var j = 0; j < map.Height; j++)
                {
                    for (var i = 0; i < map.Width; i++)
                    {
                        expandedMap[i - Math.Min(xGrowth, 0), j - Math.Min(yGrowth, 0)] = map[i, j];
                    }
                }
                map = expandedMap;
            }
        }

        /// <summary>
        /// Copies only the overlap at the same coordinates; 4x3 to 2x5 copies 2x3 cells, the rest
        /// default(T).
        /// </summary>
        public static Map<T> Resize(Map<T> input, int width, int height)
        {
            var resized = new Map<T>(width, height);
            var minWidth = Math.Min(input.Width, resized.Width);
            var minHeight = Math.Min(input.Height, resized.Height);
            for (var y = 0; y < minHeight; y++)
            {
                for (var x = 0; x < minWidth; x++)
                {
                    resized[x, y] = input[x, y];
                }
            }
            return resized;
        }
    }
}
