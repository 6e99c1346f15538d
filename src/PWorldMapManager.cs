using UnityEngine;

/// <summary>
/// A world map and how many stages it holds.
/// </summary>
public class PWorldMap {
    public int id;
    public int stageCount;
}

/// <summary>
/// The maps in order; stages are numbered on from one map to the next.
/// </summary>
public class PWorldMapData : PCsv<PWorldMap> {
    public PWorldMapData() : base("WorldMap") {
    }

    public int GetFirstStageIndex(int id) {
        int index = 1;
        foreach (var map in list) {
            if (map.id < id) {
                index += map.stageCount;
            }
        }
        return index;
    }

    /// <summary>
    /// The 1-based map that holds the stage; the last map for a stage past them all.
    /// </summary>
    public int GetNaviMapID(int stageIndex) {
        int last = 0;
        foreach (var map in list) {
            last += map.stageCount;
            if (stageIndex <= last) {
                return map.id;
            }
        }
        return list[list.Count - 1].id;
    }
}

/// <summary>
/// The world map scene: which map is loaded and the player's current stage on it.
/// </summary>
public class PWorldMapManager : MonoBehaviour {
    public int worldMapID = 1;
    public bool updateScrollPos = false;
    public bool naviMoving = false;
    public PWorldMapData worldMapData = new PWorldMapData();

    /// <summary>
    /// The stage after the last cleared one.
    /// </summary>
    public int nowStageIndex {
        get { return GSingletonMono<PUserManager>.Inst.listStageStar.Count + 1; }
    }

    public int Lv {
        get { return nowStageIndex; }
    }

    void Start() {
        GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.ChangeMap(worldMapID);
    }

    /// <summary>
    /// Loads map worldMapID and sets its stages and the clear objects from the player's stars.
    /// </summary>
    public void Init() {
        var map = GSingletonMono<PWorldMapUIManager>.Inst.uiWorldMapLoading.Load(worldMapID);
        if (null == map) {
            return;
        }

        var stages = map.GetComponentsInChildren<PUIStage>(true);
        int first = worldMapData.GetFirstStageIndex(worldMapID);
        for (int i = 0; i < stages.Length; i++) {
            var stage = stages[i];
            int star = GSingletonMono<PUserManager>.Inst.GetStar(first + i);
            bool gate = null != stage.transform.Find("Stage Lock (Deco)");

            stage.stageIndex = first + i;
            stage.stageID = first + i;
            stage.lockStage = gate && 0 == star;
            stage.SetClear(star, false);

            if (0 < star && null != map.uiWorldMapObjPanel) {
                map.uiWorldMapObjPanel.SetClear((gate ? "Lock" : "") + stage.stageIndex, true, false);
            }
        }
    }
}
