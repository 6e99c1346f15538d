using UnityEngine;
using Xunit;

// The tests share one engine world: one at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene afresh and plays it through its typed commands.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		Localization.language = "English";
		Program.Start();
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Assert.DoesNotContain("error:", Program.Run(command));
	}

	protected static PUserManager User { get { return GSingletonMono<PUserManager>.Inst; } }
	protected static GameObject Find(string path) { return Program.Find(path); }
	protected static bool Active(string path) { return Program.Find(path).activeSelf; }
	protected static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
	protected static int Items(PItemManager.E_TYPE type) { return GSingletonMono<PItemManager>.Inst.counts[(int)type]; }
	protected static int Interstitials { get { return GSingletonMono<GAdmobManager>.Inst.interstitialCount; } }
}
