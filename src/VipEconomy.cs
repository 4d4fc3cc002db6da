using System.Collections.Generic;

/// <summary>
/// The VIP levels, lowest first: the VIP points each needs (req_points) and its bonuses in percent
/// on purchases (purchase_pct), on the login bonus (login_pct) and on VIP points earned (vip_pct),
/// with the club points it adds to a purchase. The levels carry over the old dollar-based scheme
/// (VipHandler.GetOldVipValues): each needs the points that spending its dollar amount (at x.99
/// prices) earns, and keeps its bonus and club points.
/// </summary>
public static class VipEconomy
{
	private static List<Dictionary<string, int>> configuration;

	public static List<Dictionary<string, int>> GetVipConfiguration()
	{
		if (configuration == null)
		{
			configuration = new List<Dictionary<string, int>>();
			foreach (Dictionary<string, int> old in VipHandler.GetOldVipValues())
			{
				configuration.Add(new Dictionary<string, int>
				{
					{ "req_points", VipHandler.CalculateVIPPointsFromPrice(old["dollars_required"] - 0.01f) },
					{ "purchase_pct", old[DefaultHandler.COUPON_BONUS] },
					{ "login_pct", old[DefaultHandler.COUPON_BONUS] },
					{ "vip_pct", old[DefaultHandler.COUPON_BONUS] / 10 },
					{ "club_points", old["club_points"] }
				});
			}
		}
		return configuration;
	}
}
