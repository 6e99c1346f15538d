using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quest row: from level lv, count of what it counts (type and key) earns clover.
/// </summary>
public class PQuest {
    public int seq;
    public int lv;
    public string type;
    public string key;
    public int count;
    public int clover;
    public string desc;

    public override string ToString() {
        return string.Format(desc, count);
    }

    public string GetPrefabName() {
        return "Prefabs/Popup/Worldmap/Quest Icon (" + type + ")";
    }
}

public class PQuestStatus {
    public int count = 0;
    public bool isRewared = false;
}

/// <summary>
/// The player's progress on each quest.
/// </summary>
public class PQuestManager : MonoBehaviour {
    public bool changed = false;
    Dictionary<int, PQuestStatus> hashStatus = new Dictionary<int, PQuestStatus>();

    public PQuestStatus Get(int seq) {
        PQuestStatus status;
        if (false == hashStatus.TryGetValue(seq, out status)) {
            status = hashStatus[seq] = new PQuestStatus();
        }
        return status;
    }

    /// <summary>
    /// Adds count to every quest of that type and key not yet rewarded; the quest notify popup opens when
    /// one of them reaches its count.
    /// </summary>
    public void AddCount(string type, string key, int count) {
        bool reached = false;
        foreach (var csv in GSingletonMono<PCsvManager>.Inst.csvQuest.list) {
            var status = Get(csv.seq);
            if (csv.type != type || csv.key != key || status.isRewared) {
                continue;
            }

            reached |= status.count < csv.count && csv.count <= status.count + count;
            status.count += count;
            changed = true;
        }

        if (reached) {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupQuestNotify.gameObject.SetActive(true);
        }
    }
}
