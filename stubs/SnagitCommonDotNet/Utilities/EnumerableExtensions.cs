// Stand-in for the SnagitCommonDotNet.Utilities sequence helper Pairwise: each item with the one after it.
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
	public static class EnumerableExtensions
	{
		/// <summary>(a, b), (b, c), ... for a, b, c, ...; nothing for fewer than two items.</summary>
		public static IEnumerable<(T, T)> Pairwise<T>(this IEnumerable<T> source)
		{
			using (var e = source.GetEnumerator())
			{
				if (!e.MoveNext()) yield break;
				var previous = e.Current;
				while (e.MoveNext())
				{
					yield return (previous, e.Current);
					previous = e.Current;
				}
			}
		}
	}
}
