/*
 * Checks the world map from a fresh scene: map loading, stage nodes and their clicks, the next map
 * and navigator popups, culling of map objects, clear effects and the help object. Map and stage
 * state comes from the world map managers and from the stars in User.listStageStar. Some tests
 * replace those stars and then rebuild the map or click it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, map loading, stages, next map, navigator, map objects and help.</summary>
public class WorldMapTests : SceneTest
{
	const string Stages = "Map-1(Clone)/Panel_LevelNode/";
	const string Objects = "Map-1(Clone)/Panel_Object/HorGroup/";

	static PWorldMapManager World { get { return GSingletonMono<PWorldMapManager>.Inst; } }
	static PUIPopupLevel Level { get { return GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevel; } }

	[Fact]
	public void SceneStartsWithMap1UnderUIRootAndItsStagesNumberedFrom1()
	{
		var map = UIRoot.list[0].transform.Find("Map-1(Clone)");
		Assert.NotNull(map);
		// Map 1 holds stages 1 to 5, numbered in order.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, map.GetComponentsInChildren<PUIStage>().Select(s => s.stageIndex));
		Assert.Equal("1", Label(Stages + "Stage-1/Label (Level)"));
	}

	[Fact]
	public void MapChangeReplacesTheMapAndIgnoresASecondChangeWhileLoading()
	{
		var drags = Find("Drag region (Map)").GetComponentsInChildren<UIDragScrollView>();
		Assert.Same(Find("Map-1(Clone)/Panel_BG").GetComponent<UIScrollView>(), drags[1].scrollView);
		var loading = GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading;
		// The second change comes while the first is still loading and is ignored; a print frame
		// finishes loading, so only Map-2 exists, with its stages going on from 6.
		loading.ChangeMap(2);
		loading.ChangeMap(3);
		Run("print");
		Assert.Equal(2, World.worldMapID);
		Assert.Equal(new[] { "Map-2(Clone)" }, Scene.root.GetComponentsInChildren<PUIWorldmap>().Select(m => m.name));
		Assert.Equal("6", Label("Map-2(Clone)/Panel_LevelNode/Stage-6/Label (Level)"));
		Assert.False(Active("WorldMapLoading"));
	}

	[Fact]
	public void StagesShowRatingsRoadsAndTheReleasedGate()
	{
		// The rating and road sprites follow the stored stars, and stage 3 shows the released gate
		// with no lock.
		Assert.Equal("3 stars", Label(Stages + "Stage-1/Level Rating on Map-3(Clone)/Label (Rating)"));
		Assert.Equal("2 stars", Label(Stages + "Stage-2/Level Rating on Map-2(Clone)/Label (Rating)"));
		Assert.True(Active(Stages + "Stage-1/Sprite (Road)"));
		Assert.False(Active(Stages + "Stage-1/Sprite (Road) D"));
		Assert.True(Active(Stages + "Stage-5/Sprite (Road) D"));
		Assert.NotNull(Find(Stages + "Stage-3/Level Release on Map(Clone)"));
		Assert.False(Active(Stages + "Stage-3/Stage Lock (Deco)"));
	}

	[Fact]
	public void StageClickOpensTheLevelPopupUpToTheCurrentStage()
	{
		Run("click \"" + Stages + "Stage-2\"");
		// Stage 2 opens the popup with stage ID and index 2 and no reward, while Stage-5 brings
		// the reward.
		Assert.Equal(new[] { 2, 2 }, new[] { Level.stageID, Level.stageIndex });
		Assert.False(Level.reward);
		Run("hide PopupLevel", "click \"" + Stages + "Stage-5\"");
		Assert.True(Level.reward);
		// With one starred stage, Stage-4 lies beyond the reached stage and opens nothing.
		User.listStageStar = new List<int> { 3 };
		Run("hide PopupLevel", "click \"" + Stages + "Stage-4\"");
		Assert.False(Active("PopupLevel"));
	}

	[Fact]
	public void StageClickWithoutHeartsLockedGateOrMovingNavigator()
	{
		// With no hearts, a stage click goes to the heart shop instead of the level popup.
		User.Heart = 0;
		Run("click \"" + Stages + "Stage-1\"");
		Assert.True(Active("PopupHeartShop"));
		Assert.False(Active("PopupLevel"));
		User.Heart = 5;
		User.listStageStar = new List<int> { 3, 2 };
		// Init rebuilds the map from two starred stages, which locks the gate at stage 3.
		World.Init();
		Run("click \"Map-1(Clone)/Panel_LevelNode/Stage-3\"");
		Assert.Equal(3, GSingletonMono<PWorldMapUIManager>.Inst.uiPopupLevelLocked.stageID);
		Assert.True(Active("Map-1(Clone)/Panel_LevelNode/Stage-3/Stage Lock (Deco)"));
		// While the navigator is moving, stage clicks are ignored.
		World.naviMoving = true;
		Run("click \"Map-1(Clone)/Panel_LevelNode/Stage-1\"");
		Assert.False(Active("PopupLevel"));
	}

	[Fact]
	public void NextMapLoadsTheFollowingMapAndBackKeyCloses()
	{
		Run("show PopupWorldMapNext", "tap PopupWorldMapNext OnNext");
		Assert.Equal(2, World.worldMapID);
		Assert.NotNull(Find("Map-2(Clone)"));
		Assert.False(Active("PopupWorldMapNext"));
		Run("show PopupWorldMapNext", "key Escape");
		Assert.False(Active("PopupWorldMapNext"));
	}

	[Fact]
	public void NavigatorMarksTheCurrentMapAndLoadsAnother()
	{
		// Seven starred stages place the marker on map 2; clicking map 1 keeps the navigator open,
		// while clicking map 3 loads that map.
		User.listStageStar = Enumerable.Repeat(1, 7).ToList();
		Run("show PopupWorldNavi");
		Assert.Equal("Marker-2", Find("PopupWorldNavi/Marker-2").transform.GetChild(0).parent.name);
		Run("click PopupWorldNavi/Map-1");
		Assert.True(Active("PopupWorldNavi"));
		Run("click PopupWorldNavi/Map-3");
		Assert.Equal(3, World.worldMapID);
		Assert.False(Active("PopupWorldNavi"));
		Assert.NotNull(Find("Map-3(Clone)"));
	}

	[Fact]
	public void MapObjectsOutsideTheViewHideAndClearedOnesShowTheirClearLook()
	{
		Assert.False(Active(Objects + "Tree"));
		Assert.True(Active(Objects + "Group-1"));
		Assert.False(Active(Objects + "Group-1/Position-1/Default"));
		Assert.False(Active(Objects + "Group-2/Position-Lock-3/Default"));
		Assert.True(Active(Objects + "Group-3/Position-5/Default"));
		var camera = Find("Camera").transform;
		// Moving the camera far up and running a frame flips which objects are in view.
		camera.localPosition = new Vector3(0f, 3000f);
		Run("print");
		Assert.True(Active(Objects + "Tree"));
		Assert.False(Active(Objects + "Group-1"));
	}

	[Fact]
	public void OnClearSwitchesEachObjectOfAnId0_3SecondsApart()
	{
		var panel = Find("Map-1(Clone)/Panel_Object").GetComponent<PUIWorldMapObjPanel>();
		// Object 5's first instance switches to its clear look at once with one particle play, and
		// the second switches after the 0.3 second gap.
		panel.StartCoroutine(panel.OnClear("5", true, true));
		Assert.False(Active(Objects + "Group-3/Position-5#1/Default"));
		Assert.True(Active(Objects + "Group-3/Position-5#2/Default"));
		Assert.Equal(1, Find(Objects + "Group-3/Position-5#1/Clear/Particle").GetComponent<ParticleSystem>().playCount);
		Run("wait 0.35");
		Assert.False(Active(Objects + "Group-3/Position-5#2/Default"));
	}

	[Fact]
	public void HelpDestroysItselfAtItsTweenEnd()
	{
		// The tween end removes the help object from the scene.
		Run("tap WorldMapHelp OnTweenEndAnimation");
		Assert.Null(Scene.root.transform.Find("WorldMapHelp"));
	}
}
