/// <summary>
/// One day's gift: the item, its count, the countdown in minutes, the clovers that skip it and its name
/// in each language.
/// </summary>
public class PDailyGift {
    public int seq;
    public PItemManager.E_TYPE itemType;
    public int count;
    public int remainTime;
    public int clover;
    public string desc;
    public string descEn;
    public string descJp;
    public string descCn;
    public string descBr;
    public string descThai;
}

public class PCsvDailyGift : PCsv<PDailyGift> {
    public PCsvDailyGift() : base("DailyGift") {
    }

    public PDailyGift Get(int seq) {
        return list.Find(x => x.seq == seq);
    }
}
