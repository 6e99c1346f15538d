/*
 * Checks the rules that the popup and shop tests lean on, mostly straight through the managers:
 * back key order, pool reuse, countdown text, weighted roulette pick, quest counting, the daily ad
 * allowance and item storage. Each test starts from a fresh scene, so 5 hearts, 30 clovers and 100
 * berries are the starting amounts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: back key, pool, countdown, roulette pick, quest counts, ad allowance, items.</summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void BackKeyClosesTheTopPopupFirst()
	{
		Run("show PopupHeartShop", "show PopupLab", "key Escape");
		Assert.False(Active("PopupLab"));
		Assert.True(Active("PopupHeartShop"));
		Run("key Escape");
		Assert.False(Active("PopupHeartShop"));
	}

	[Fact]
	public void PoolGivesBackADeletedInstanceAndNullForNoPrefab()
	{
		var pool = GSingletonMono<GPoolManager>.Inst;
		var go = pool.Add("Prefabs/Item/Icon (Bomb)", Scene.root.transform);
		pool.Delete(go);
		Assert.False(go.activeSelf);
		// A deleted instance is handed back by the next Add of the same prefab; the Add after that
		// builds a new one.
		Assert.Same(go, pool.Add("Prefabs/Item/Icon (Bomb)", Scene.root.transform));
		Assert.NotSame(go, pool.Add("Prefabs/Item/Icon (Bomb)", Scene.root.transform));
		Assert.Null(pool.Add("Prefabs/Item/Icon (None)", Scene.root.transform));
	}

	[Fact]
	public void CountdownResumesFromItsText()
	{
		var time = new PRemainTime();
		time.Reset(0, 1, 0);
		var resumed = new PRemainTime();
		Assert.True(resumed.Attach(time.ToString()));
		// The range allows one second to pass between the reset and the attach.
		Assert.InRange(resumed.GetRemainSeconds(), 59, 60);
		Assert.False(new PRemainTime().Attach(null));
		time.Reset(0, 0, 0);
		Assert.Equal(0, time.GetRemainSeconds());
	}

	[Fact]
	public void RoulettePicksByWeightAndNeverAZeroWeight()
	{
		var csv = GSingletonMono<PCsvManager>.Inst.csvRoulette;
		foreach (var row in csv.list) row.weight = 0;
		csv.list[1].weight = 1;
		csv.list[4].weight = 3;
		// Only seqs 2 and 5 have weight, 1 and 3, so seq 5 should take about 300 of 400 picks; the
		// range 240 to 360 leaves room for chance.
		var picks = Enumerable.Range(0, 400).Select(i => csv.GetRandom().seq).ToList();
		Assert.All(picks, seq => Assert.Contains(seq, new[] { 2, 5 }));
		Assert.InRange(picks.Count(seq => seq == 5), 240, 360);
	}

	[Fact]
	public void QuestCountsMatchingUnrewardedQuestsAndNotifiesOnReach()
	{
		var quests = GSingletonMono<PQuestManager>.Inst;
		quests.AddCount("Level", "Flower", 2);
		Assert.Equal(2, quests.Get(1).count);
		Assert.Equal(2, quests.Get(4).count);
		Assert.Equal(0, quests.Get(2).count);
		Assert.False(Active("PopupQuestNotify"));
		quests.AddCount("Level", "Flower", 1);
		Assert.True(Active("PopupQuestNotify"));
		quests.Get(1).isRewared = true;
		// Once quest 1 is rewarded, counting skips it: quest 1 stays at 3 while quest 4 goes to 4.
		quests.AddCount("Level", "Flower", 1);
		Assert.Equal(3, quests.Get(1).count);
		Assert.Equal(4, quests.Get(4).count);
	}

	[Fact]
	public void AdAllowanceIsThreeADayAndRenewsOnANewDay()
	{
		var ads = GSingletonMono<CheckRewardCount>.Inst;
		ads.CheckAdsCount();
		ads.adsCounter = 3;
		ads.progressValue = 0f;
		ads.CheckAdsCount();
		Assert.False(ads.isAvailable);
		// Moving the ad day back one day renews the allowance with full progress.
		ads.adsDay = ads.adsDay.AddDays(-1);
		ads.CheckAdsCount();
		Assert.True(ads.isAvailable);
		Assert.Equal(1f, ads.progressValue);
	}

	[Fact]
	public void AddPutsHeartsCloversAndBerriesWithTheUser()
	{
		var items = GSingletonMono<PItemManager>.Inst;
		items.Add(PItemManager.E_TYPE.Heart, 2);
		items.Add(PItemManager.E_TYPE.Clover, 3);
		items.Add(PItemManager.E_TYPE.Berry, 4);
		items.Add(PItemManager.E_TYPE.Bomb, 5);
		Assert.Equal(new[] { 7, 33, 104 }, new[] { User.Heart, User.Clover, User.Berry });
		// Bomb is kept in the item counts at index 4, not with the user.
		Assert.Equal(new[] { 0, 0, 0, 0, 5, 0 }, items.counts);
	}
}
