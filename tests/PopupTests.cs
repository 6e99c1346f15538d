/*
 * Plays the quest, roulette, daily gift, coupon, lab and notice popups through typed commands from
 * a fresh scene. It checks labels, visible objects, the mailbox and user counts. Prizes and
 * rewards arrive as mails, so the tests read Mails, and the roulette tests call OnlyPrize first to
 * fix the outcome.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Quests, roulette, daily gift, coupon, lab and notice.</summary>
public class PopupTests : SceneTest
{
	const string Row = "PopupQuest/Grid Doing/Quest List(Clone)";
	const string Day1 = "PopupDailyGift/Day-1/";

	/// <summary>
	/// ToArray takes a snapshot of the mailbox at each read.
	/// </summary>
	static PMailBoxManager.PMail[] Mails { get { return GSingletonMono<PMailBoxManager>.Inst.listMail.ToArray(); } }
	static PQuestManager Quests { get { return GSingletonMono<PQuestManager>.Inst; } }

	static void OnlyPrize(int seq)
	{
		// Weight 1 for the given seq and 0 for every other row makes the weighted pick certain; an
		// animation length of 0 ends the spin at the next wait.
		foreach (var row in GSingletonMono<PCsvManager>.Inst.csvRoulette.list) row.weight = row.seq == seq ? 1 : 0;
		Find("PopupRoulette/Wheel").GetComponent<Animator>().length = 0f;
	}

	[Fact]
	public void QuestReachedOpensNotifyThenTheListAndClaims()
	{
		// One spin reaches quest 3, which opens the notify popup; its Yes then shows the list.
		Quests.AddCount("Contents", "Spin", 1);
		Run("tap PopupQuestNotify OnYes");
		Assert.Equal(3, Find("PopupQuest/Grid Doing").transform.childCount);
		Assert.Equal("Spin the roulette 1 time", Label(Row + "#3/Pending/Label (Desc)"));
		Assert.Equal("1/1", Label(Row + "#3/Pending/Label (Count)"));
		Assert.True(Active(Row + "#3/Pending/Button (Get)"));
		Assert.False(Active(Row + "#1/Pending/Button (Get)"));
		Run("click \"" + Row + "#3/Pending/Button (Get)\"");
		// Claiming mails a clover, marks quest 3 rewarded and removes its row, so three nodes
		// become two.
		Assert.Equal(PItemManager.E_TYPE.Clover, Mails.Single().itemType);
		Assert.True(Quests.Get(3).isRewared);
		Assert.True(Active("PopupCheckMailBox"));
		Assert.Equal(2, Find("PopupQuest/Grid Doing").GetComponentsInChildren<PUIPopupQuestNode>().Length);
	}

	[Fact]
	public void QuestListSwitchesToRewardedAndBackIgnoresKeysAndPendingCloses()
	{
		// Quest 3, marked rewarded, shows in the completed grid; the digit keys that follow must
		// leave quest counts at zero.
		Quests.Get(3).isRewared = true;
		Run("show PopupQuest", "tap PopupQuest Init", "tap PopupQuest OnCompleteList");
		Assert.Equal("In progress", Label("PopupQuest/Button (List)/Label (Status)"));
		Assert.Equal("Spin the roulette 1 time", Label("PopupQuest/Grid Complete/Quest List(Clone)/Recved/Label (Desc)"));
		Run("tap PopupQuest OnCompleteList", "key Alpha2", "key Alpha1");
		Assert.Equal("Completed", Label("PopupQuest/Button (List)/Label (Status)"));
		Assert.Equal(new[] { 0, 0 }, new[] { Quests.Get(1).count, Quests.Get(2).count });
		Run("click \"" + Row + "/Pending/Button (Pending)\"");
		Assert.False(Active("PopupQuest"));
	}

	[Fact]
	public void RouletteSpinTakesCloversAndMailsThePrize()
	{
		OnlyPrize(4);
		Run("show PopupRoulette", "tap PopupRoulette OnSpin");
		// The paid spin takes 10 of the starting 30 clovers and fires the trigger named after seq
		// 4.
		Assert.Equal(20, User.Clover);
		Assert.Equal("Roulette-4", Find("PopupRoulette/Wheel").GetComponent<Animator>().triggers.Single());
		Run("wait 0.05");
		Assert.Equal("You won Bomb x1!", Label("PopupRouletteResult/Get Item/Label (Msg)"));
		Assert.Equal(PItemManager.E_TYPE.Bomb, Mails.Single().itemType);
		Assert.Equal(1, Quests.Get(3).count);
	}

	[Fact]
	public void RouletteRefusesCloseWhileSpinningAndShowsThePrizeInTheLanguage()
	{
		OnlyPrize(5);
		// At 0.3 seconds the wheel is still spinning when Escape comes, so the roulette stays
		// open; the 0.4 second wait outlasts the spin.
		Find("PopupRoulette/Wheel").GetComponent<Animator>().length = 0.3f;
		Localization.language = "Korean";
		Run("show PopupRoulette", "tap PopupRoulette OnSpin", "key Escape");
		Assert.True(Active("PopupRoulette"));
		Run("wait 0.4");
		Assert.Equal("유니콘 x1 당첨!", Label("PopupRouletteResult/Get Item/Label (Msg)"));
	}

	[Fact]
	public void RouletteWithNoPrizeOrTooFewCloversMailsNothing()
	{
		OnlyPrize(6);
		Run("show PopupRoulette", "tap PopupRoulette OnSpin", "wait 0.05");
		Assert.True(Active("PopupRouletteResult/Empty Item"));
		Assert.Empty(Mails);
		// 9 clovers is one short of the 10 a spin costs, so nothing is charged.
		User.Clover = 9;
		Run("tap PopupRoulette OnSpin");
		Assert.True(Active("PopupNotEnoughClover"));
		Assert.Equal(9, User.Clover);
	}

	[Fact]
	public void RouletteFreeSpinPlaysAnAdAndSpinsWithoutClovers()
	{
		OnlyPrize(1);
		// With the network off, only the no-response popup opens; with it on, the free spin
		// charges no clovers.
		Run("show PopupRoulette", "net off", "tap PopupRoulette OnFreeSpin");
		Assert.True(Active("PopupNoResponse"));
		Run("net on", "tap PopupRoulette OnFreeSpin", "wait 0.05");
		Assert.Equal(30, User.Clover);
		Assert.Equal(PItemManager.E_TYPE.Clover, Mails.Single().itemType);
	}

	[Fact]
	public void DailyGiftSkipsTheCountdownForCloversAndMailsTheGift()
	{
		Run("show PopupDailyGift");
		Assert.Equal("Clover x5", Label(Day1 + "Gift Release/Label (Gift)"));
		Assert.Equal("30:00", Label(Day1 + "Gift Release/Label (RemainTime)"));
		Assert.True(Active("PopupDailyGift/Day-2/Gift Lock"));
		Assert.Equal("Icon (Clover)(Clone)", Find(Day1 + "Gift Release/Location (Item)").transform.GetChild(0).name);
		Assert.Equal(0f, Find(Day1 + "Gift Release/Progress").GetComponent<UIProgressBar>().value, 2);
		// Skipping the countdown costs 3 clovers, 30 to 27, and shows the free button, which mails
		// the five-clover gift.
		Run("click \"" + Day1 + "Gift Release/Button (GetItem) ByClover\"", "click \"" + Day1 + "Gift Release/Button (GetItem) Free\"");
		Assert.Equal(27, User.Clover);
		Assert.Equal(5, Mails.Single().count);
		Run("hide PopupDailyGift", "show PopupDailyGift");
		Assert.True(Active(Day1 + "Gift Recieved"));
		Assert.False(Active(Day1 + "Gift Release"));
	}

	[Fact]
	public void DailyGiftOffersTheGiftWhenTheCountdownEnds()
	{
		Localization.language = "Korean";
		User.Clover = 2;
		Run("show PopupDailyGift", "click \"" + Day1 + "Gift Release/Button (GetItem) ByClover\"");
		Assert.True(Active("PopupNotEnoughClover"));
		Assert.Equal("클로버 x5", Label(Day1 + "Gift Release/Label (Gift)"));
		// A countdown reset to zero gives an expiry that is already due, so after a print frame
		// the free button and 00:00 show.
		var time = new PRemainTime();
		time.Reset(0, 0, 0);
		User.listDailyGiftStatus[0].expireTime = time.ToString();
		Run("print");
		Assert.True(Active(Day1 + "Gift Release/Button (GetItem) Free"));
		Assert.Equal("00:00", Label(Day1 + "Gift Release/Label (RemainTime)"));
	}

	[Fact]
	public void CouponMailsItsQuantityAndAnswersErrorsWithTheMessage()
	{
		IGAWorksCoupon.Issue("TEST-2", 2);
		Run("show PopupHungryCoupon", "type PopupHungryCoupon/Input TEST-2", "tap PopupHungryCoupon OnClickOK");
		Assert.Equal(5, Mails.Length);
		Assert.True(Active("PopupCheckMailBox"));
		// The input keeps TEST-2, so this second OK repeats a used code; both errors close the
		// coupon popup and add no mail.
		Run("show PopupHungryCoupon", "tap PopupHungryCoupon OnClickOK");
		Assert.Equal("This coupon was already used.", Label("PopupWrongCoupon/Label (Msg)"));
		Assert.False(Active("PopupHungryCoupon"));
		Run("click \"PopupWrongCoupon/Button (Close)\"", "show PopupHungryCoupon", "type PopupHungryCoupon/Input NOPE", "tap PopupHungryCoupon OnClickOK");
		Assert.Equal("Unknown coupon number.", Label("PopupWrongCoupon/Label (Msg)"));
		Assert.Equal(5, Mails.Length);
	}

	[Fact]
	public void LabSetsUpNineNodesAndShowsInformationFourTimes()
	{
		// Each open-and-escape round shows one interstitial; after four rounds Information is
		// shown, and the fifth opening hides it.
		for (var i = 0; i < 4; i++) Run("show PopupLab", "key Escape");
		Assert.Equal(4, Interstitials);
		// The nodes include inactive ones and carry indices 0 to 8 in order.
		Assert.Equal(Enumerable.Range(0, 9), Find("PopupLab").GetComponentsInChildren<PUIPopupLabNode>(true).Select(n => n.index));
		Assert.True(Active("PopupLab/Information"));
		Run("show PopupLab");
		Assert.False(Active("PopupLab/Information"));
	}

	[Fact]
	public void LabCloverConfirmRunsYesAndClosesOnNoOrBack()
	{
		var confirm = Find("PopupLabCloverConfirm").GetComponent<PUIPopupLabCloverConfirm>();
		var yes = 0;
		confirm.cbYes = () => yes++;
		// Init builds the question from its quoted argument.
		Run("show PopupLabCloverConfirm", "tap PopupLabCloverConfirm Init \"the bomb lab\"");
		Assert.Equal("Spend clovers on the bomb lab?", Label("PopupLabCloverConfirm/Label (Msg)"));
		Run("tap PopupLabCloverConfirm OnYes");
		Assert.Equal(1, yes);
		Assert.False(Active("PopupLabCloverConfirm"));
		// Escape closes the popup without the yes callback, so the count stays at 1.
		Run("show PopupLabCloverConfirm", "key Escape");
		Assert.False(Active("PopupLabCloverConfirm"));
		Assert.Equal(1, yes);
	}

	[Fact]
	public void NoticeShowsTheVersionAndOpensItsLinks()
	{
		Application.version = "2.3.4";
		Run("show PopupGameNotice");
		Assert.Equal("Notice for version 2.3.4", Label("PopupGameNotice/Label (Title)"));
		Run("tap PopupGameNotice OpenFBPage");
		Assert.Equal("https://community.example/pages/game-page/", Application.lastOpenedURL);
		// Closing the notice and escaping the cross ads popup together show one interstitial.
		Run("tap PopupGameNotice OnClose", "show PopupGetCrossAdsRewards", "key Escape");
		Assert.Equal(1, Interstitials);
		Assert.False(Active("PopupGetCrossAdsRewards"));
	}
}
