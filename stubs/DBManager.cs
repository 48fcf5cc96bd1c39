// Stand-in for the purchase store: nothing is bought but by a test's own call; funds are kept in memory.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo ("Tests")]

namespace SIS
{
	public static class DBManager
	{
		internal static readonly HashSet<string> bought = new HashSet<string> ();
		public static readonly Dictionary<string, int> funds = new Dictionary<string, int> ();

		public static bool isPurchased (string productId) { return bought.Contains (productId); }

		public static void IncreaseFunds (string currency, int amount) { funds[currency] = funds.GetValueOrDefault (currency) + amount; }
	}
}
