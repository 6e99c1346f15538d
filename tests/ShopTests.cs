/*
 * Opens each shop from a fresh scene and buys through taps and clicks on its buttons. It then
 * checks user money, item counts, purchase records and which popups end up shown. Prices are read
 * from the change against the starting 100 berries, 30 clovers and 5 hearts. The short-of-money
 * cases expect the matching not-enough popup and no change.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Every shop as the player uses it.</summary>
public class ShopTests : SceneTest
{
	const string Booster = "ShopBooster/Scroll View/Grid/";
	const string First = "ShopFirst/First Purchase Goods/Scroll View/Grid/";
	const string Vip = "ShopVip/VIP Goods/Scroll View/Grid/";

	[Fact]
	public void HeartShopSellsHeartsForBerries()
	{
		Run("show PopupHeartShop", "tap PopupHeartShop OnBuy \"Heart 5\"");
		// Heart 5 costs all 100 berries and adds 5 hearts, then the shop closes for the purchase
		// confirmation.
		Assert.Equal(new[] { 0, 10 }, new[] { User.Berry, User.Heart });
		Assert.False(Active("PopupHeartShop"));
		Assert.True(Active("PopupConfirmItemPurchase"));
	}

	[Fact]
	public void HeartShopWithTooFewBerriesOnlyOpensNotEnoughBerry()
	{
		Run("show PopupHeartShop", "tap PopupHeartShop OnBuy \"Heart 8\"");
		Assert.Equal(new[] { 100, 5 }, new[] { User.Berry, User.Heart });
		Assert.True(Active("PopupHeartShop"));
		Assert.True(Active("PopupNotEnoughBerry"));
		Assert.False(Active("PopupConfirmItemPurchase"));
	}

	[Fact]
	public void HeartShopChargeLabelFollowsTheHeartCountdownAndBackKeyCloses()
	{
		User.Heart = 4;
		Run("show PopupHeartShop");
		// With 4 hearts the next-heart countdown starts at 20:00; 19:59 allows for a tick.
		Assert.Matches("Next heart in (20:00|19:59)", Label("PopupHeartShop/Label (Charge Time)"));
		Run("key Escape");
		Assert.False(Active("PopupHeartShop"));
		Assert.Equal(1, Interstitials);
	}

	[Fact]
	public void HeartShopInGameContinueSpendsAHeartAndResetsTheBoardOnlyWhenBought()
	{
		User.Berry = 0;
		// In-game continue with no berries buys nothing and leaves the board unreset, and closing
		// then falls back to the level fail popup. With berries, the heart bought is spent at
		// once, so hearts stay at 5 and the board resets once.
		Run("show PopupHeartShop", "tap PopupHeartShop set_inGameContinue True", "tap PopupHeartShop OnBuy \"Heart 1\"");
		Assert.Equal(5, User.Heart);
		Assert.Equal(0, GSingletonMono<PPlayManager>.Inst.resetCount);
		Run("tap PopupHeartShop OnClose");
		Assert.True(Active("PopupLevelFail"));
		User.Berry = 100;
		Run("show PopupHeartShop", "tap PopupHeartShop set_inGameContinue True", "tap PopupHeartShop OnBuy \"Heart 1\"");
		Assert.Equal(5, User.Heart);
		Assert.Equal(1, GSingletonMono<PPlayManager>.Inst.resetCount);
	}

	[Fact]
	public void FreeBerriesFollowTheAdAllowance()
	{
		Run("show PopupStrawberryShop", "tap PopupStrawberryShop OnFree");
		Assert.Equal(110, User.Berry);
		// Each free claim adds 10 berries and uses one of three daily ads, leaving the bar at 2/3
		// after the first claim.
		Assert.Equal(2f / 3f, Find("PopupStrawberryShop/Progress (Ads)").GetComponent<UIProgressBar>().value, 3);
		Run("tap PopupStrawberryShop OnFree", "tap PopupStrawberryShop OnFree");
		Assert.Equal(130, User.Berry);
		Assert.False(Active("PopupStrawberryShop/Button (Free)"));
		Assert.True(Active("PopupStrawberryShop/Button (Free) Off"));
		// After three claims the allowance is spent, so a fourth claim adds nothing and opens
		// no-response.
		Run("hide PopupNoResponse", "tap PopupStrawberryShop OnFree");
		Assert.Equal(130, User.Berry);
		Assert.True(Active("PopupNoResponse"));
	}

	[Fact]
	public void FreeBerriesWithoutNetworkOrAdOpenNoResponse()
	{
		Run("show ShopBerry", "net off", "tap ShopBerry OnFree");
		Assert.True(Active("PopupNoResponse"));
		Run("hide PopupNoResponse", "net on");
		// With the network on but no rewarded ad ready, the claim still fails with no-response.
		GSingletonMono<GAdmobManager>.Inst.rewardReady = false;
		Run("tap ShopBerry OnFree");
		Assert.True(Active("PopupNoResponse"));
		Assert.Equal(100, User.Berry);
		GSingletonMono<GAdmobManager>.Inst.rewardReady = true;
		Run("tap ShopBerry OnFree");
		Assert.Equal(110, User.Berry);
		Assert.Equal(1, GSingletonMono<CheckRewardCount>.Inst.adsCounter);
	}

	[Fact]
	public void BoosterShopSellsBoostersForBerries()
	{
		Run("show ShopBooster");
		Assert.Equal("24", Label(Booster + "Booster-5/Button (Add Booster)/Label (Need Berry)"));
		Run("click \"" + Booster + "Booster-5/Button (Add Booster)\"");
		// Booster-5 costs 24 berries, 100 to 76; 5 berries cannot buy Booster-0.
		Assert.Equal(76, User.Berry);
		Assert.Equal(1, Items(PItemManager.E_TYPE.Unicorn));
		Assert.True(Active("PopupConfirmItemPurchase"));
		User.Berry = 5;
		Run("click \"" + Booster + "Booster-0/Button (Add Booster)\"");
		Assert.Equal(0, Items(PItemManager.E_TYPE.PetDelete));
		Assert.True(Active("PopupNotEnoughBerry"));
	}

	[Fact]
	public void FirstPurchaseSellsEachBoosterOnceThenShowsPurchaseAll()
	{
		Run("show ShopFirst", "click \"" + First + "Booster-4/Button (Add Booster)\"");
		// The first-purchase Bomb costs 8 berries, and after reopening its row is gone.
		Assert.Equal(92, User.Berry);
		Assert.Equal(1, Items(PItemManager.E_TYPE.Bomb));
		Run("hide ShopFirst", "show ShopFirst");
		Assert.False(Active(First + "Booster-4"));
		Assert.True(GSingletonMono<PShopManager>.Inst.isAlreadyBuyFirst(4));
		foreach (var i in new[] { 0, 1, 2, 3, 5 }) Run("click \"" + First + "Booster-" + i + "/Button (Add Booster)\"");
		// The other five boosters cost 33 together, 92 to 59, and buying all of them swaps the
		// goods for Purchase All.
		Assert.Equal(59, User.Berry);
		Assert.True(Active("ShopFirst/Purchase All"));
		Assert.False(Active("ShopFirst/First Purchase Goods"));
	}

	[Fact]
	public void PackageChargesOnceAndGrantsEveryItem()
	{
		User.Berry = 300;
		Run("show ShopPackage", "click \"ShopPackage/Grid/Package-C/Button (Add Package)\"");
		// Package-C is charged once, 270 berries, and grants all its items; the remaining 30
		// cannot buy Package-A.
		Assert.Equal(30, User.Berry);
		Assert.Equal(new[] { 0, 3, 0, 5, 10, 0 }, GSingletonMono<PItemManager>.Inst.counts);
		Assert.Equal(1, GSingletonMono<PShopManager>.Inst.buyPackageCount);
		Run("click \"ShopPackage/Grid/Package-A/Button (Add Package)\"");
		Assert.True(Active("PopupNotEnoughBerry"));
		Assert.Equal(30, User.Berry);
	}

	[Fact]
	public void PackageIapChargesItsFixedPrice()
	{
		Run("show ShopPackageIap");
		Assert.Equal("x150", Label("ShopPackageIap/Label (Price B)"));
		Run("click \"ShopPackageIap/Grid/Package-A/Button (Add Package) (IAP)\"");
		// Package-A takes a fixed 70 berries; the failed Package-B purchase must leave the shop's
		// collider inactive.
		Assert.Equal(30, User.Berry);
		Assert.Equal(new[] { 3, 3, 3, 0, 0, 0 }, GSingletonMono<PItemManager>.Inst.counts);
		Assert.Equal(1, GSingletonMono<PShopManager>.Inst.buyPackageCount);
		Run("click \"ShopPackageIap/Grid/Package-B/Button (Add Package) (IAP)\"");
		Assert.True(Active("PopupNotEnoughBerry"));
		Assert.False(Active("ShopPackageIap/Collider"));
	}

	[Fact]
	public void VipShopShowsRunningOffersAndSellsThem()
	{
		Run("show ShopVip");
		// Running offers show their days left, and VIP-2 is hidden.
		Assert.Equal("3 days left", Label(Vip + "VIP-0/Sale Date/Label (SaleDay)"));
		Assert.Equal("Last day", Label(Vip + "VIP-1/Sale Date/Label (SaleDay)"));
		Assert.Equal("x30", Label(Vip + "VIP-1/Button (Add Booster)/Label (Need Berry)"));
		Assert.False(Active(Vip + "VIP-2"));
		// VIP-0 gives 3 Bombs for 20 berries; adding a day to VIP-1 costs 5 clovers and turns Last
		// day into 1 days left.
		Run("click \"" + Vip + "VIP-0/Button (Add Booster)\"", "click \"" + Vip + "VIP-1/Button (Add Day)\"");
		Assert.Equal(3, Items(PItemManager.E_TYPE.Bomb));
		Assert.Equal(new[] { 80, 25 }, new[] { User.Berry, User.Clover });
		Assert.Equal("1 days left", Label(Vip + "VIP-1/Sale Date/Label (SaleDay)"));
	}

	[Fact]
	public void VipShopShortOfMoneyOpensTheMatchingPopup()
	{
		User.Berry = 0;
		User.Clover = 0;
		Run("show ShopVip", "click \"" + Vip + "VIP-0/Button (Add Booster)\"", "click \"" + Vip + "VIP-0/Button (Add Day)\"");
		Assert.True(Active("PopupNotEnoughBerry"));
		Assert.True(Active("PopupNotEnoughClover"));
		Assert.Equal(0, Items(PItemManager.E_TYPE.Bomb));
	}

	[Fact]
	public void VipShopWithNoRunningOfferShowsNotVip()
	{
		// Expiring every offer now leaves no running offer, so Not VIP replaces the goods.
		foreach (var status in GSingletonMono<PShopManager>.Inst.listVipStatus) status.expireTime = DateTime.UtcNow;
		Run("show ShopVip");
		Assert.True(Active("ShopVip/Not VIP"));
		Assert.False(Active("ShopVip/VIP Goods"));
	}

	[Fact]
	public void ItemShopDebugKeysAndInterstitialOnClose()
	{
		// The debug keys first add 200 to each amount and then clear all three; closing shows one
		// interstitial.
		Run("show PopupItemShop", "key Alpha1");
		Assert.Equal(new[] { 300, 230, 205 }, new[] { User.Berry, User.Clover, User.Heart });
		Run("key Alpha2");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { User.Berry, User.Clover, User.Heart });
		Run("tap PopupItemShop OnClose");
		Assert.False(Active("PopupItemShop"));
		Assert.Equal(1, Interstitials);
	}
}
