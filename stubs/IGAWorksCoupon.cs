// Stand-in for the coupon service that answers PUIPopupInputHungryCoupon: it holds the coupons that the
// host or a test issues, and answers each code once through the callback (error, message, item key,
// item name, quantity).
using System;
using System.Collections.Generic;

public static class IGAWorksCoupon
{
	static readonly Dictionary<string, long> issued = new Dictionary<string, long>();
	static readonly HashSet<string> used = new HashSet<string>();

	public static void Issue(string code, long quantity) { issued[code] = quantity; }

	public static void Use(string code, Action<bool, string, int, string, long> callback)
	{
		long quantity;
		if (string.IsNullOrEmpty(code)) callback(true, "Enter a coupon number.", 0, "", 0);
		else if (!issued.TryGetValue(code, out quantity)) callback(true, "Unknown coupon number.", 0, "", 0);
		else if (!used.Add(code)) callback(true, "This coupon was already used.", 0, "", 0);
		else callback(false, "", (int)quantity, code, quantity);
	}
}
