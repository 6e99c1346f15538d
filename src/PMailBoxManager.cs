using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox: rewards wait here as mails until the player takes them.
/// </summary>
public class PMailBoxManager : MonoBehaviour {
    public enum E_TYPE {
        E_DAILY_GIFT,
        E_HUNGRY_COUPON,
        E_QUEST,
        E_ROULETTE,
    }

    public class PMail {
        public E_TYPE type;
        public PItemManager.E_TYPE itemType;
        public int count;
    }

    public List<PMail> listMail = new List<PMail>();
    public bool changed = false;

    public void Add(E_TYPE type, PItemManager.E_TYPE itemType, int count) {
        listMail.Add(new PMail() { type = type, itemType = itemType, count = count });
        changed = true;
    }
}
