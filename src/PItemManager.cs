using UnityEngine;

/// <summary>
/// The player's boosters; hearts, clovers and berries go to PUserManager.
/// </summary>
public class PItemManager : MonoBehaviour {
    public enum E_TYPE {
        PetDelete,
        ChangePos,
        MoveInc,
        Cross,
        Bomb,
        Unicorn,
        Heart,
        Clover,
        Berry,
        Total,
    }

    // boosters only: hearts, clovers and berries are PUserManager's
    public int[] counts = new int[(int)E_TYPE.Heart];
    public bool changed = false;

    public void Add(E_TYPE type, int count) {
        switch (type) {
            case E_TYPE.Heart:
                GSingletonMono<PUserManager>.Inst.Heart += count;
                break;
            case E_TYPE.Clover:
                GSingletonMono<PUserManager>.Inst.Clover += count;
                break;
            case E_TYPE.Berry:
                GSingletonMono<PUserManager>.Inst.Berry += count;
                break;
            default:
                counts[(int)type] += count;
                changed = true;
                break;
        }
    }

    /// <summary>
    /// The item type's icon from the pool, shown under tmParent; null when there is no icon prefab.
    /// </summary>
    public static GameObject MakeBoosterIcon(E_TYPE type, Transform tmParent) {
        var go = GSingletonMono<GPoolManager>.Inst.Add("Prefabs/Item/Icon (" + type + ")", tmParent);
        if (null == go) {
            Debug.LogError(string.Format("PItemManager:MakeBoosterIcon() not found icon {0}", type));
            return null;
        }

        var tm = go.transform;
        tm.localPosition = Vector3.zero;
        tm.localScale = Vector3.one;
        go.SetActive(true);
        return go;
    }
}
