/*
 * The balance package as the client caches it in local.ini (BALANCE/BALANCEINFO), in JSON:
 * success flag, book type, package change, customer id, limits and counts, validity and the
 * cloud-nesting quota with its dates.
 */
using System;

namespace Business.Entity
{
	public class BALANCETrans
	{
		public bool success { get; set; }
		public int BookType { get; set; }
		public int ChgPack { get; set; }
		public string CustID { get; set; }
		public int DataLimit { get; set; }
		public int GameCoin { get; set; }
		public int ImagesLimit { get; set; }
		public int NetSynFee { get; set; }
		public DateTime InvalidDate { get; set; }
		public int IsInValid { get; set; }
		public string KindDesc { get; set; }
		public int ArchiveUse { get; set; }
		public int ArchiveLimit { get; set; }
		public decimal AppImageChg { get; set; }
		public int AppNetnum { get; set; }
		public DateTime AppUnlimitDate { get; set; }
		public DateTime AppLimitDate { get; set; }
	}

	/// <summary>
	/// Row of the local user-base table theuserbase_ex: the company a user belongs to.
	/// </summary>
	public class model_theuserbase_ex
	{
		public string companyid { get; set; }
	}
}
