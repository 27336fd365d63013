/*
 * Static helpers with no shared state: a point-in-rectangle test, a point placed inside a
 * rectangle by percentages, a generic larger/smaller pick and a 64-bit string hash.
 */
using UnityEngine;

namespace GrabBag
{
	public static class MultiTool
	{
		public static bool IsPointInsideRectangle(Vector2 point, Rect rectangle)
		{
			// All four bounds are inclusive, so a point lying exactly on an edge or corner counts
			// as inside.
			return ((point.x >= rectangle.xMin) &&
					(point.x <= rectangle.xMax) &&
					(point.y >= rectangle.yMin) &&
					(point.y <= rectangle.yMax));
		}

		public static Vector2 GetPointInsideRectangle(Rect r, int percentX, int percentY)
		{
			// Each percent step is one hundredth of the size. For example, Rect(10, 20, 200, 50)
			// with 50 and 10 gives scales 2 and 0.5, so the point is (110, 25). Percentages
			// outside 0..100 give points outside the rectangle.
			float xScale = r.width / 100.0f;
			float yScale = r.height / 100.0f;
			return new Vector2((xScale * percentX) + r.x, (yScale * percentY) + r.y);
		}

		public static T GetLargest<T>(T x, T y) where T: System.IComparable
		{
			// On a tie this returns x; GetSmallest also returns x on a tie.
			return (x.CompareTo(y) >= 0) ? x : y;
		}

		public static T GetSmallest<T>(T x, T y) where T: System.IComparable
		{
			return (x.CompareTo(y) <= 0) ? x : y;
		}

		public static ulong CalculateKnuthHash(string read)
		{
			const ulong kKnuthConstant = 3074457345618258791;
			const ulong kKnuthPrime = 3074457345618258799;
			ulong hash = kKnuthConstant;
			for (int i=0; i<read.Length; ++i)
			{
				hash += read[i];
				// The multiply wraps modulo 2^64 rather than throwing, even in a checked build.
				hash = unchecked(hash * kKnuthPrime);
			}
			return hash;
		}
	}
}
