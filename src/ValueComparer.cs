/*
 * Maps CompareTo onto ComparisonResult: positive gives GreaterThan, negative gives LessThan and
 * zero gives EqualTo. CompareTo may be called twice for one comparison.
 */
using System;

public static class ValueComparer
{
	public static ComparisonResult Compare<V>(V v1, V v2) where V : IComparable
	{
		if (v1.CompareTo(v2) > 0)
		{
			return ComparisonResult.GreaterThan;
		}
		else if (v1.CompareTo(v2) < 0)
		{
			return ComparisonResult.LessThan;
		}
		else
		{
			return ComparisonResult.EqualTo;
		}
	}
}
