/*
 * The account half of BalanceEntity: the balance as the server's balance detail returns it
 * (AccountBll.GetAccountBalance), and strParse, which turns the cached package counts into the
 * texts LoadSurplus shows. A count of 999 stands for "no limit" and reads as the IsNullStr text;
 * an IsInValid of 1 reads as the TimeOverStr text.
 */
using System;
using Newtonsoft.Json;

namespace Business.Entity
{
	public partial class BalanceEntity
	{
		/// <summary>
		/// Name of the package, shown in the menu.
		/// </summary>
		public string Name { get; set; }

		public string Product { get; set; }

		public decimal Balance { get; set; }

		/// <summary>
		/// All coins left; AccountBll clamps a negative count to 0.
		/// </summary>
		public decimal AllCoins { get; set; }

		public decimal AlyCoins { get; set; }

		public decimal SumFreeCoins { get; set; }

		public bool IsExpire { get; set; }

		/// <summary>
		/// Limit: an amount is counted down (Balance); otherwise it runs until ExpireTime.
		/// </summary>
		public IntBalanceType BalanceType { get; set; }

		/// <summary>
		/// Auto layout runs finished on this balance, counted by the client.
		/// </summary>
		public int AutoLayoutCount { get; set; }

		/// <summary>
		/// The last auto layout's placed outlines as pattern text.
		/// </summary>
		public string TgtPlt { get; set; }

		public int AlyKind { get; set; }

		public int Recharge { get; set; }

		public bool IsCampaign { get; set; }

		public DateTime BeginAt { get; set; }

		[JsonProperty("ExpireAt")]
		public DateTime ExpireTime { get; set; }

		/// <summary>
		/// Seconds before the same saved design may be opened for printing again (0: no limit).
		/// </summary>
		public double PrintLimitDuration { get; set; }

		private string strParse(string key, string value)
		{
			switch (key)
			{
			case "GameCoin":
			case "ImagesLimit":
				return value == "999" ? IsNullStr : value;
			case "IsInValid":
				return value == "1" ? TimeOverStr : string.Empty;
			default:
				return value ?? string.Empty;
			}
		}
	}
}
