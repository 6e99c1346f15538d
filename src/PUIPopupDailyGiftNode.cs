/*
 * Shows one day's slot in the daily gift popup and runs its countdown, clover skip and claim. Init
 * reads the slot's status from the user manager's list by position and its gift row from the CSV
 * manager, then shows a locked, received or release view. In the release view it resumes or starts
 * the countdown kept in status.expireTime. FixedUpdate re-reads that expiry each tick until it
 * runs out, and UpdateTime then swaps the clover button for the free one. OnClover and OnFree
 * change the status, write it back to the list at the same position and set the user manager's
 * changed flag.
 */
using UnityEngine;
public class PUIPopupDailyGiftNode : PUIBase {
    public UILabel lbDay;
    public GameObject tmLock;
    public GameObject tmRelease;
    public UILabel lbNameAndCount;
    public Transform tmIcon;
    public UIProgressBar progress;
    public UILabel lbRemainTime;
    public GameObject btnFree;
    public GameObject btnClover;
    public UILabel lbCloverCount;
    public GameObject tmRecved;
    /// <summary>
    /// Pooled icon made by SetIcon; OnDisable hands it back to the pool manager and clears the
    /// reference.
    /// </summary>
    GameObject goIcon = null;

    // debug
    public bool debug = false;

    // property
    PRemainTime remainTime = new PRemainTime();
    PDailyGift csv;
    PDailyGiftStatus status;
    /// <summary>
    /// Set only at the end of a full Init in the release view; the locked and received paths return
    /// before it, so FixedUpdate stays idle for those slots.
    /// </summary>
    bool init = false;
    int pos;
    /// <summary>
    /// Latched once the countdown reaches zero or is bought off with clovers; after that
    /// FixedUpdate stops updating and UpdateTime does not swap the buttons again.
    /// </summary>
    bool timeout = false;

    void OnDisable() {
        if (null != goIcon) {
            GSingletonMono<GPoolManager>.Inst.Delete(goIcon);
            goIcon = null;
        }
    }

    void LinkPrefab() {
        lbDay = transform.Find("Sprite (Calendar)/Label (Day)").GetComponent<UILabel>();
        tmLock = transform.Find("Gift Lock").gameObject;
        tmRelease = transform.Find("Gift Release").gameObject;
        lbNameAndCount = transform.Find("Gift Release/Label (Gift)").GetComponent<UILabel>();
        tmIcon = transform.Find("Gift Release/Location (Item)");
        progress = transform.Find("Gift Release/Progress").GetComponent<UIProgressBar>();
        lbRemainTime = transform.Find("Gift Release/Label (RemainTime)").GetComponent<UILabel>();
        btnFree = transform.Find("Gift Release/Button (GetItem) Free").gameObject;
        btnClover = transform.Find("Gift Release/Button (GetItem) ByClover").gameObject;
        lbCloverCount = transform.Find("Gift Release/Button (GetItem) ByClover/Label (Clover Count)").GetComponent<UILabel>();
        tmRecved = transform.Find("Gift Recieved").gameObject;
    }

    void LinkEvent() {
        var trigger = btnFree.GetComponent<UIEventTrigger>();
        // The handlers are bound by method name, so renaming OnFree or OnClover also means
        // changing these strings.
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger, new EventDelegate(this, "OnFree"));

        var trigger2 = btnClover.GetComponent<UIEventTrigger>();
        GSingletonMono<PWorldMapUIManager>.Inst.SetClickEvent(trigger2, new EventDelegate(this, "OnClover"));
    }

    public override void Awake() {
        base.Awake();

        // The child lookups must run first because LinkEvent reads btnFree and btnClover.
        LinkPrefab();
        LinkEvent();
    }

    /// <summary>
    /// Needs Awake to have linked the children; pos indexes PUserManager.listDailyGiftStatus, and a
    /// pos at or past its count shows the locked view without reading any status.
    /// </summary>
    public void Init(int pos) {
        this.pos = pos;

        // Starts from the release view with the free button hidden; the branches below override
        // this.
        tmLock.SetActive(false);
        tmRelease.SetActive(true);
        tmRecved.SetActive(false);
        btnFree.SetActive(false);

        // 인덱스가 상태의 수보다 큰건 잠김 상태
        if (pos >= GSingletonMono<PUserManager>.Inst.listDailyGiftStatus.Count) {
            tmLock.SetActive(true);
            tmRelease.SetActive(false);
            tmRecved.SetActive(false);
            return;
        }

        // 상태를 얻는다.
        status = GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[pos];

        // 해당 선물을 얻는다.
        csv = GSingletonMono<PCsvManager>.Inst.csvDailyGift.Get(status.csvSeq);

        // 받은 상태라면
        if (true == status.rewarded) {
            tmRelease.SetActive(false);
            tmRecved.SetActive(true);
            return;
        }

        // 언어별 선물 이름 표시
        switch (Localization.language) {
            case "Korean": 
                SetNameAndCount(csv.desc, csv.count); 
                break;
            case "Japanese": 
                SetNameAndCount(csv.descJp, csv.count); 
                break;
            case "Chinese": 
                SetNameAndCount(csv.descCn, csv.count); 
                break;
            case "Portuguese": 
                SetNameAndCount(csv.descBr, csv.count); 
                break;
            case "Thai":
                SetNameAndCount(csv.descThai, csv.count); 
                break;
            default: 
                SetNameAndCount(csv.descEn, csv.count); 
                break;
        }

        // 선물 이미지
        SetIcon(csv.itemType);

        // When Attach returns false for the stored expiry, a new countdown from csv.remainTime
        // starts (Reset(0, 0, 5) in debug) and is saved into status.expireTime, so later Attach
        // calls resume it.
        if (false == remainTime.Attach(status.expireTime)) {
            if (debug) {
                remainTime.Reset(0, 0, 5);
            }
            else {
                remainTime.Reset(0, csv.remainTime, 0);
            }
            status.expireTime = remainTime.ToString();
        }

        // The bar's total is csv.remainTime * 60 seconds; for example a remainTime of 10 gives a
        // total of 600.
        SetRemainTime(remainTime.GetRemainSeconds(), csv.remainTime * 60);

        // A timer that has already run out offers the free claim at once; otherwise the clover
        // skip is offered.
        if (0 >= remainTime.GetRemainSeconds()) {
            btnFree.SetActive(true);
        }
        else {
            btnClover.SetActive(true);
        }

        SetCloverCount(csv.clover);

        init = true;
    }

    void SetNameAndCount(string itemName, int count) {
        // For example a name of "Bomb" with count 3 shows "Bomb x3".
        lbNameAndCount.text = string.Format("{0} x{1}", itemName, count);
    }

    void SetIcon(PItemManager.E_TYPE itemType) {
        goIcon = PItemManager.MakeBoosterIcon(itemType, tmIcon);
    }

    /// <summary>
    /// Re-attaches the stored expiry each tick, so the label follows status.expireTime, including
    /// the zeroed value OnClover writes.
    /// </summary>
    void FixedUpdate() {
        // 세팅이 안된 것들은 처리 하지 않는다.
        if (!init) {
            return;
        }

        // timeout 이라면 카운팅 기다리지 않는다.
        if (timeout) {
            return;
        }

        if (null == status) {
            return;
        }

        // 받은 것은 끝
        if (status.rewarded == true) {
            return;
        }

        // 시간 반영 확인 및 처리
        remainTime.Attach(status.expireTime);
        UpdateTime(remainTime.GetRemainSeconds());
    }

    public void UpdateTime(int remainSec) {
        // The timeout check makes the button swap happen once, on the first tick at or below zero.
        if (remainSec <= 0 && false == timeout) {
            timeout = true;
            btnClover.SetActive(false);
            btnFree.SetActive(true);
        }        

        SetRemainTime(remainSec, csv.remainTime * 60);
    }

    void SetRemainTime(int sec, int total) {
        // Example: sec 125 shows "02:05", and with total 600 the bar is (600 - 125) / 600, about
        // 0.79.
        lbRemainTime.text = string.Format("{0:00}:{1:00}", sec/60, sec%60);
        progress.value = (float)(total - sec) / total;
    }

    void SetCloverCount(int count) {
        lbCloverCount.text = string.Format("x{0}", count);
    }

    public void OnClover() {
        // 구매시
        // 소비
        if (GSingletonMono<PUserManager>.Inst.Clover < csv.clover) {
            GSingletonMono<PWorldMapUIManager>.Inst.uiPopupNotEnoughClover.gameObject.SetActive(true);
            return;
        }

        GSingletonMono<PUserManager>.Inst.Clover -= csv.clover;

        // 카운팅 종료
        SetRemainTime(0, csv.remainTime * 60);
        remainTime.Reset(0, 0, 0);
        status.expireTime = remainTime.ToString();
        timeout = true;
        btnClover.SetActive(false);
        btnFree.SetActive(true);

        // 채우기
        GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[pos] = status;
        GSingletonMono<PUserManager>.Inst.changed = true;
    }

    public void OnFree() {
        // 닫기
        tmRelease.SetActive(false);
        tmRecved.SetActive(true);

        // 우편함에 추가
        status.rewarded = true;
        // The gift goes to the mailbox as the CSV row's item type and count.
        GSingletonMono<PMailBoxManager>.Inst.Add(PMailBoxManager.E_TYPE.E_DAILY_GIFT, csv.itemType, csv.count);

        // 채우기
        GSingletonMono<PUserManager>.Inst.listDailyGiftStatus[pos] = status;
        GSingletonMono<PUserManager>.Inst.changed = true;
    }
}
