// Part of the game server stand-in (not the real server's code): the shops, the package and the
// cues' upgrades. Item ids by kind: 1xxx tables, 2xxx cues, 3xxx items, 4xxx faces, 5xxx
// characters; shop types: 1 tables, 2 cues, 3 items, 4 faces, 5 characters, 6 coins, 7 charges.
// Price type 1 is coins, 2 diamonds.
using System.Collections.Generic;
using System.Linq;

// An offer of the catalogue; coin offers (type 6) add coins, a cue may come with experience.
public class ShopEntry
{
    public int shopid;
    public int shoptype;
    public int pricetype;
    public int price;
    public int discount;
    public int num;
    public int itemid;
    public int addcoins;
    public string name;
    public int exp;
}

public partial class World
{
    const string GRADES = "CBAS";
    const int MAX_STAR = 5;

    static int Kind(int itemid) { return itemid / 1000; }

    // What an account owns is kept as cue records, whose first fields every item has.
    PackageCueInfo Own(Account a, int itemid, int num, int exp)
    {
        PackageCueInfo owned = a.package.FirstOrDefault(x => x.itemid == itemid);
        if (owned != null && Kind(itemid) == 3)
        {
            owned.num += num;
            return owned;
        }
        owned = new PackageCueInfo { gid = a.info.accountid * 100 + a.package.Count + 1, itemid = itemid, num = num, grade = "C" };
        AllItemCueData cue = catalog.items.cues.FirstOrDefault(x => x.Itemid == itemid);
        if (cue != null)
        {
            owned.power = cue.power;
            owned.spin = cue.spin;
            owned.line = cue.line;
            owned.grade = cue.grade;
            owned.star = cue.star;
            owned.exp = exp;
            CueSteps(owned);
        }
        a.package.Add(owned);
        return owned;
    }

    // The next step of a cue: a star (paid in coins) up to MAX_STAR, then a grade (paid in
    // diamonds); at the top grade with all stars it is at its maximum (upExp 0).
    static void CueSteps(PackageCueInfo cue)
    {
        cue.gradeMax = GRADES.Substring(GRADES.Length - 1);
        bool star = cue.star < MAX_STAR;
        cue.upExp = star ? 100 * (cue.star + 1) : cue.grade == cue.gradeMax ? 0 : 600;
        cue.needGold = star ? 200 * (cue.star + 1) : 0;
        cue.needDiamond = star ? 0 : 20;
        cue.powerAdd = 10;
        cue.spinAdd = 10;
        cue.lineAdd = 1;
        int steps = MAX_STAR - cue.star + MAX_STAR * (GRADES.Length - 1 - GRADES.IndexOf(cue.grade));
        cue.powerMax = cue.power + steps * cue.powerAdd;
        cue.spinMax = cue.spin + steps * cue.spinAdd;
        cue.lineMax = cue.line + steps * cue.lineAdd;
    }

    static GoodsItem_Cue AsCue(PackageCueInfo x)
    {
        return JsonParser.ToObject<GoodsItem_Cue>(JsonParser.ToString(x));
    }

    // The role's cue, table or character is the owned one used, and it alone of its kind.
    static void Equip(Account a, PackageCueInfo owned)
    {
        foreach (PackageCueInfo x in a.package)
            if (Kind(x.itemid) == Kind(owned.itemid)) x.useflag = 0;
        owned.useflag = 1;
        switch (Kind(owned.itemid))
        {
            case 1: a.role.table = new GoodsItem_Table { gid = owned.gid, itemid = owned.itemid, num = owned.num, useflag = 1, grade = owned.grade }; break;
            case 2: a.role.cue = AsCue(owned); break;
            case 5: a.role.character = new GoodsItem_Hero { gid = owned.gid, itemid = owned.itemid, num = owned.num, useflag = 1, subtype = 1 }; break;
        }
    }

    object Package(Account a, int shoptype)
    {
        IEnumerable<PackageCueInfo> owned = a.package.Where(x => Kind(x.itemid) == shoptype);
        switch (shoptype)
        {
            case 2: return owned.ToArray();
            case 1: return owned.Select(x => new PackageTableInfo { gid = x.gid, itemid = x.itemid, num = x.num, useflag = x.useflag, grade = x.grade }).ToArray();
            case 5: return owned.Select(x => new PackageHeroInfo { gid = x.gid, itemid = x.itemid, num = x.num, useflag = x.useflag, subtype = 1 }).ToArray();
            case 3: return owned.Select(x => new PackageItemInfo { gid = x.gid, itemid = x.itemid, num = x.num, useflag = x.useflag }).ToArray();
            default: return owned.Select(x => new PackageFaceInfo { gid = x.gid, itemid = x.itemid, num = x.num, useflag = x.useflag }).ToArray();
        }
    }

    object Shop(Account a, int shoptype)
    {
        if (shoptype == 7) return catalog.charges;
        List<object> shops = new List<object>();
        foreach (ShopEntry e in catalog.shops.Where(x => x.shoptype == shoptype))
        {
            bool have = a.package.Any(x => x.itemid == e.itemid);
            object item;
            switch (shoptype)
            {
                case 6: item = new GoodsItem_Coin { itemid = e.itemid, addcoins = e.addcoins, name = e.name }; break;
                case 2:
                    PackageCueInfo cue = new PackageCueInfo { itemid = e.itemid, num = e.num };
                    AllItemCueData c = catalog.items.cues.First(x => x.Itemid == e.itemid);
                    cue.power = c.power; cue.spin = c.spin; cue.line = c.line; cue.grade = c.grade; cue.star = c.star; cue.exp = e.exp;
                    CueSteps(cue);
                    item = AsCue(cue);
                    break;
                case 1: item = new GoodsItem_Table { itemid = e.itemid, num = e.num }; break;
                case 5: item = new GoodsItem_Hero { itemid = e.itemid, num = e.num, subtype = 1 }; break;
                case 3:
                    AllItemGoodsData g = catalog.items.goods.First(x => x.Itemid == e.itemid);
                    item = new GoodsItem_Item { itemid = e.itemid, subtype = g.subtype, addvalue = g.addvalue, name = g.name };
                    break;
                default: item = new GoodsItem_Face { itemid = e.itemid, num = e.num, subtype = 1 }; break;
            }
            shops.Add(new Dictionary<string, object> {
                { "shopid", e.shopid }, { "shoptype", e.shoptype }, { "pricetype", e.pricetype }, { "price", e.price },
                { "discount", e.discount }, { "num", e.num }, { "isHave", have && Kind(e.itemid) != 3 }, { "item", item } });
        }
        return new Dictionary<string, object> { { "shops", shops } };
    }

    // Takes the price in coins or diamonds, or refuses when the role cannot pay.
    static Reply Pay(PlayerInfo role, int pricetype, int price)
    {
        if (pricetype == 1 && role.coins < price) return Reply.Error(6, "not enough coins");
        if (pricetype == 2 && role.golds < price) return Reply.Error(7, "not enough diamonds");
        if (pricetype == 1) role.coins -= price;
        else role.golds -= price;
        return null;
    }

    Reply Buy(Account a, BuyGoodsReq req)
    {
        ShopEntry e = catalog.shops.FirstOrDefault(x => x.shopid == req.shopid && x.itemid == req.itemid);
        if (e == null) return Reply.Error(8, "no such offer");
        if (e.shoptype != 3 && e.shoptype != 6 && a.package.Any(x => x.itemid == e.itemid)) return Reply.Error(9, "already owned");
        Reply refused = Pay(a.role, e.pricetype, e.price);
        if (refused != null) return refused;
        if (e.shoptype == 6) a.role.coins += e.addcoins;
        else Own(a, e.itemid, e.num, e.exp);
        return Reply.Ok(RoleData(a));
    }

    Reply Use(Account a, UseGoodsReq req)
    {
        PackageCueInfo owned = a.package.FirstOrDefault(x => x.gid == req.gid);
        if (owned == null) return Reply.Error(10, "not in the package");
        int kind = Kind(owned.itemid);
        if (kind != 1 && kind != 2 && kind != 5) return Reply.Error(11, "cannot be used here");
        Equip(a, owned);
        return Reply.Ok(RoleData(a));
    }

    // A star (or, with all stars, a grade) for the experience it needs, at its price.
    Reply UpgradeCue(Account a, long gid, bool grade)
    {
        PackageCueInfo cue = a.package.FirstOrDefault(x => x.gid == gid && Kind(x.itemid) == 2);
        if (cue == null) return Reply.Error(10, "not in the package");
        if (cue.upExp == 0 || grade != (cue.star == MAX_STAR)) return Reply.Error(12, "no such step");
        if (cue.exp < cue.upExp) return Reply.Error(13, "not enough experience");
        Reply refused = Pay(a.role, cue.needGold > 0 ? 1 : 2, cue.needGold > 0 ? cue.needGold : cue.needDiamond);
        if (refused != null) return refused;
        cue.exp -= cue.upExp;
        if (grade)
        {
            cue.grade = GRADES.Substring(GRADES.IndexOf(cue.grade) + 1, 1);
            cue.star = 0;
        }
        else
        {
            cue.star++;
            cue.power += cue.powerAdd;
            cue.spin += cue.spinAdd;
            cue.line += cue.lineAdd;
        }
        CueSteps(cue);
        if (cue.useflag == 1) a.role.cue = AsCue(cue);
        return Reply.Ok(cue);
    }
}
