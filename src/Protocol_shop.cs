/*
 * Request and reply shapes for the backpack, shop listings, recharge tiers and orders, buying and
 * using goods, cue star-up and grade-up, the full item catalogue and Apple payment checks.
 * GetPackageContentReq and GetShopContentReq each carry only a shoptype. One request shape is
 * answered by several typed reply classes, one per category, so the reply class read has to match
 * the shoptype sent. Items are named two ways: gid for one record in a player's backpack and
 * itemid for an entry in the item table. Buying and using goods both reply with
 * PlayerInfoRespData, the player bundle of role, achievements and goods.
 */
using Protocols;
public class GetPackageContentReq : Req{//背包道具信息
	public int shoptype;
}

/// <summary>
/// The five backpack replies differ only in the element type of data, which is the array itself, so
/// each category needs its own reply class.
/// </summary>
public class GetPackageCueResp : Resp{
	public PackageCueInfo[] data; //道具信息集合
}

public class GetPackageTableResp : Resp{
	public PackageTableInfo[] data; //道具信息集合
}

public class GetPackageHeroResp : Resp{
	public PackageHeroInfo[] data; //道具信息集合
}

public class GetPackageItemResp : Resp{
	public PackageItemInfo[] data; //道具信息集合
}

public class GetPackageFaceResp : Resp{
	public PackageFaceInfo[] data; //道具信息集合
}

/// <summary>
/// A backpack cue holds exp and upExp, star, grade with gradeMax, the three base stats with their
/// Add and Max counterparts, and needGold and needDiamond. GoodsItem_Cue carries this same set of
/// fields plus a name.
/// </summary>
public class PackageCueInfo{
	public int exp;
	public int upExp;
	public int star;
	public string grade;
	public string gradeMax;
	/// <summary>
	/// gid names this one backpack record while itemid points into the item table, so two records
	/// of the same item share itemid but differ in gid.
	/// </summary>
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	/// <summary>
	/// useflag is an int flag, not a bool like isHave in the shop listings, so code that tests it
	/// compares numbers.
	/// </summary>
	public int useflag; //是否正在使用

	public int power; //杆属性-力度加成
	public int spin; //杆属性-旋度加成
	public int line; //杆属性-线度加成
	public int powerAdd; //杆属性
	public int spinAdd; //杆属性
	public int lineAdd; //杆属性
	public int powerMax; //杆属性
	public int spinMax; //杆属性
	public int lineMax; //杆属性
	public int needGold;
	public int needDiamond;
}

/// <summary>
/// The table, hero, item and face records share gid, itemid, num and useflag. Only the table record
/// adds grade, and only the hero record adds subtype.
/// </summary>
public class PackageTableInfo{
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
	public string grade;
}

public class PackageHeroInfo{
	public int subtype;
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

public class PackageItemInfo{
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

public class PackageFaceInfo{
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

/// <summary>
/// PackageItem has no gid, and neither does GoodsItem. Both name an item only by itemid, so they
/// cannot tell apart two backpack records of the same item.
/// </summary>
public class PackageItem{
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

public class GetShopContentReq : Req{//商城道具信息
	public int shoptype;
}
/// <summary>
/// The shop replies mirror the backpack replies by category and add a coin variant, which the
/// backpack side does not have.
/// </summary>
public class GetShopCoinResp : Resp{
	public ShopCoinRespData data; //道具信息集合
}

public class GetShopCueResp : Resp{
	public ShopCueRespData data; //道具信息集合
}

public class GetShopTableResp : Resp{
	public ShopTableRespData data; //道具信息集合
}

public class GetShopHeroResp : Resp{
	public ShopHeroRespData data; //道具信息集合
}
public class GetShopItemResp : Resp{
	public ShopItemRespData data; //道具信息集合
}
public class GetShopFaceResp : Resp{
	public ShopFaceRespData data; //道具信息集合
}

/// <summary>
/// Each shop reply wraps a one-field object whose shops array holds the listings. That is one level
/// deeper than the backpack replies, whose data is the array itself.
/// </summary>
public class ShopCoinRespData{
	public ShopCoinInfo[] shops; //道具信息集合
}

public class ShopCueRespData{
	public ShopCueInfo[] shops; //道具信息集合
}

public class ShopTableRespData{
	public ShopTableInfo[] shops; //道具信息集合
}

public class ShopHeroRespData{
	public ShopHeroInfo[] shops; //道具信息集合
}
public class ShopItemRespData{
	public ShopItemInfo[] shops; //道具信息集合
}
public class ShopFaceRespData{
	public ShopFaceInfo[] shops; //道具信息集合
}


/// <summary>
/// All six listing classes share shopid through isHave and differ only in the type of item.
/// BuyGoodsReq sends a shopid and an itemid, which are the same kinds of ids a listing and its item
/// carry.
/// </summary>
public class ShopCoinInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Coin item;
}

public class ShopCueInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Cue item;
}

public class ShopTableInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Table item;
}

public class ShopHeroInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Hero item;
}
public class ShopItemInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Item item;
}
public class ShopFaceInfo{
	public int shopid;
	public int shoptype;
	public int pricetype;
	public int price;
	public int discount;
	public int num;
	public bool isHave;
	public GoodsItem_Face item;
}

public class GoodsItem_Coin{
	public int subtype;
	public int itemid; //道具表id
	public int addcoins; //增加金币数
	
	public string name; //道具名称
	public string image; //道具图标 id_name|id_name
}

/// <summary>
/// Matches PackageCueInfo field for field plus name, though the stat fields are declared in a
/// different order.
/// </summary>
public class GoodsItem_Cue{
	public int exp;
	public int upExp;
	public int power; //杆属性-力度加成
	public int spin; //杆属性-旋度加成
	public int line; //杆属性-线度加成
	public int lineAdd;
	public int spinAdd;
	public int powerAdd;
	public int star;
	public string grade;
	public int lineMax;
	public int spinMax;
	public int powerMax;
	public string gradeMax;
	public int needGold;
	public int needDiamond;

	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用

	public string name; //道具名称
}

public class GoodsItem_Table{
	public string grade;
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

public class GoodsItem_Hero{
	public int subtype; //道具类型-subtype 101球杆，201球桌
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}

public class GoodsItem_Item{
	public int subtype; //道具类型-subtype 101球杆，201球桌
	public int addvalue; //增加量
	public int itemid; //道具表id
	public string name; //道具名称
	public string info; //道具描述
}

public class GoodsItem_Face{
	public int subtype; //道具类型-subtype 101球杆，201球桌
	public long gid; //道具记录id
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}
/// <summary>
/// This is the element type of PlayerInfoRespData.goods, which BuyGoodsResp and UseGoodsResp return
/// after a purchase or use.
/// </summary>
public class GoodsItem{
	public int itemid; //道具表id
	public int num; //道具数量
	public int useflag; //是否正在使用
}
public class Mission_Item
{
	public int missionId; 		//任务ID
	public int missionType;		//任务类型
	public int missionRewardType;		//任务奖励类型
	public int missionRewardID;			//任务奖励道具ID
	public string missionRewardName;	//任务奖励道具名称
	public string missionInfo;	//任务描述
	public int missionBarAll;			//任务条数
	public int missionBar;				//当前任务值
}

public class GetChargeInfoReq : Req{//获取钻石档位信息
}

public class GetChargeInfoResp : Resp{
	public GetChargeInfoRespData[] data; //充值信息
}

/// <summary>
/// rechargeNum is a float, so fractional amounts fit, while exchangeNum and the two award gold
/// counts are whole ints.
/// </summary>
public class GetChargeInfoRespData{
	public int id; //充值流水号
	public string code; //订单号
	public string content; //充值档位内容
	public int exchangeNum; //兑换豆数量
	public float rechargeNum; //充值币数量
	public int firstAwardsGolds;
	public int awardsGolds;
}


public class BuyGoodsReq : Req{//购买道具
	public int shopid; //商品id
	public int itemid; //道具id
}

/// <summary>
/// A purchase replies with the whole player bundle of role, achievements and goods, not only the
/// item bought.
/// </summary>
public class BuyGoodsResp : Resp{
	public PlayerInfoRespData data; //玩家信息
}

public class UseGoodsReq : Req{//使用道具
	/// <summary>
	/// gid picks the exact backpack record to use, and itemid is sent beside it.
	/// </summary>
	public long gid; //背包商品的唯一id
	public int itemid;//道具id
}

public class UseGoodsResp : Resp{
	public PlayerInfoRespData data; //玩家信息
}

public class UseGoodsRespData{
	public int num; //变更后数量
	public int itemid; //道具表id
}

public class CheckGoodsReq : Req {//查询玩家身上道具
}

public class CheckGoodsResp : Resp {
	public CheckGoodsRespData[] data;//查询玩家身上道具
}


public class CheckGoodsRespData {
	public int num; //我的数量数量
	public int itemid; //道具表id
	public int useflag;
}

public class ChargeReq : Req{//充虚拟币
	public int rechargeid; //充值id
}

public class ChargeResp : Resp{
	public ChargeRespData data;
}

public class ChargeRespData {
	public string orderid; //订单号
	public int status; //充值状态
	public int roleGolds; //玩家豆总数
}


public class NewChargeResp : Resp//充值schemeid的倍数和描述
{
	public NewChargeRespData data;
}

/// <summary>
/// amount is a double, while recharge amounts in GetChargeInfoRespData use a float, so values moved
/// between them need converting.
/// </summary>
public class NewChargeRespData
{
	public int rechargeid; //默认10
	public int addGold; //充值获得豆币
	public string desc; //描述 数量x200%
	public double amount; //酬赏值
}

public class CueStarUpReq : Req {//球杆升星
	public long gid; //GoodsItem_Cue中的gid
}

/// <summary>
/// Star-up replies with the cue as a PackageCueInfo. CueStarUpData wraps the same type one level
/// deeper.
/// </summary>
public class CueStarUpResp : Resp {
	public PackageCueInfo data; //当前球杆
}

public class CueStarUpData{
	public PackageCueInfo data; //当前球杆
}

public class GetAllItemsReq : Req {//获取全部道具信息
	public int rechargeid; //默认10
}

public class GetAllItemsResp : Resp{
	public GetAllItemsData data;
}

/// <summary>
/// The full catalogue, one array per category. The table, cue, goods and face entries name their id
/// Itemid with a capital I, while AllHeroData uses itemid, and tasks reuse AllTasksData from the
/// task protocol.
/// </summary>
public class GetAllItemsData {
	public AllItemTableData[] tables;
	public AllItemCueData[] cues;
	public AllItemGoodsData[] goods;
	public AllItemFacesData[] faces;
	public AllTasksData[] tasks;
	public AllHeroData[] character;
}

public class AllItemTableData {
	public int Itemid;
	public int Itemtype;
	public string name;
	public string image;
	public string grade;
	public string addtypedesc;
	public int effect;
}

public class AllItemCueData {
	public int Itemid;
	public int Itemtype;
	public string name;
	public string image;
	public string grade;
	public int star;
	public int power;
	public int line;
	public int spin;
}

public class AllItemGoodsData {
	public int Itemid;
	public string name;
	public int subtype;
	public int addvalue;
}

public class AllItemFacesData {
	public int Itemid;
	public string name;
}

public class AllHeroData {
	public int itemid;
	public string addtypedesc;
}

/// <summary>
/// Takes the same gid as CueStarUpReq: the backpack record of the cue, not its item-table id.
/// </summary>
public class CueGradeUpReq : Req {//球杆升级
	public long gid; //GoodsItem_Cue中的gid
}

/// <summary>
/// Every field, money included, is sent as a string, so callers format numbers as text before
/// sending.
/// </summary>
public class GetApplePayReq : Req {//苹果支付校验
	public string receipt;
	public string money;
	public string status;
	public string environment;
	public string code;
}

public class GetApplePayResp : Resp {
	public GetApplePayRespData data;
}

/// <summary>
/// isSucceeded 0: the receipt was accepted and paid.
/// </summary>
public class GetApplePayRespData {
	public int isSucceeded;
}
