/*
 * Shows one recharge option with its description, its price followed by "元", and a price-tier
 * icon, and starts payment for it. BuyDiamondButtonClick hands OnPayResult to PayListener, then
 * calls Quick_SDK.onPay with the option's details and player data. The order string is built from
 * uid, id and Time.deltaTime. OnPayResult adds exchangeNum gold to the local player record on
 * success. OnChargeComplete handles a server charge reply by its status and sets gold to the total
 * in the reply rather than adding to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_MoneyDiamond_Item : MonoBehaviour
{
    public Text text_diamondName;
    public Text text_diamondPrice;
    public Image image_coinIcon;

    private GetChargeInfoRespData data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetDiamondInfo(GetChargeInfoRespData _data)
    {
        data = _data;

        text_diamondName.text = data.content;
        text_diamondPrice.text = string.Empty + _data.rechargeNum + "元";

        float _price = _data.rechargeNum;

        int _diamondIcon = 0;

        // The tiers are 0–2, 2–5, 5–10 and 10–15, each excluding its upper bound. A rechargeNum of
        // 6 picks "m_diamondIcon2". A value of 15 or more, or a negative one, picks 4.
        if (_price >= 0 && _price < 2)
        {
            _diamondIcon = 0;
        }
        else if (_price >= 2 && _price < 5)
        {
            _diamondIcon = 1;
        }
        else if (_price >= 5 && _price < 10)
        {
            _diamondIcon = 2;
        }
        else if (_price >= 10 && _price < 15)
        {
            _diamondIcon = 3;
        }
        else
        {
            _diamondIcon = 4;
        }

        string m_spr = "m_diamondIcon" + _diamondIcon;
        image_coinIcon.overrideSprite = ToolFunc.loadSprite(m_spr);
        image_coinIcon.SetNativeSize();
    }

    public void BuyDiamondButtonClick()
    {//购买钻石的回调
        // OnPayResult is handed to PayListener along with the option id. The SDK call that follows
        // is not given a callback.
        PayListener.instance.Pay("" + data.id, OnPayResult);
        // If rechargeNum carries a fraction, the int cast drops it, so 6.5 is sent as 6.
        Quick_SDK.instance.onPay(data.id, data.content, (int)data.rechargeNum, "" + PlayerManager.Instance.SelfInfo.uid + "_" + data.id + "_" + Time.deltaTime, "" + PlayerManager.Instance.SelfInfo.uid + "_" + data.id, PlayerManager.Instance.SelfInfo.sex, PlayerManager.Instance.SelfInfo.nickname);
    }

    //支付回调
    public void OnPayResult(bool r)
    { //接收返回参数
        if (r == true)
        { //充值成功
            Umeng.GA.Pay(data.rechargeNum, Umeng.GA.PaySource.AppStore, data.exchangeNum);
            TDGAVirtualCurrency.OnChargeSuccess("" + data.id);

            // SelfInfo is read into a local, changed, and then assigned back. The assignment is
            // what stores the new gold total in PlayerManager.
            PlayerInfo info = PlayerManager.Instance.SelfInfo;
            // Gold grows locally by exchangeNum. With 500 gold and an exchangeNum of 100, the
            // player then shows 600.
            info.golds += data.exchangeNum;
            PlayerManager.Instance.SelfInfo = info;

            MainMenuMain.instance.UpdateMainMenuData();
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_RECHARGE_OK);
        } else
        { //支付失败
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0,"充值失败，请重新尝试");
        }
    }

    private void OnChargeComplete(Header header, string s)
    {
        // The reply is parsed before the header code is checked. A failed header produces no
        // message in this method.
        ChargeResp chargeResp = JsonParser.ToObject<ChargeResp>(s);
        if (header.code == Header.SUCCEED)
        {
            // Status 1 sets gold to the server's roleGolds, -1 reports failure, and 0 reports a
            // charge still in progress. Any other value does nothing.
            if (chargeResp.data.status == 1)
            {//充值成功
                PlayerInfo info = PlayerManager.Instance.SelfInfo;
                info.golds = chargeResp.data.roleGolds;
                PlayerManager.Instance.SelfInfo = info;

                MainMenuMain.instance.UpdateMainMenuData();
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_RECHARGE_OK);

                Umeng.GA.Pay(data.rechargeNum, Umeng.GA.PaySource.AppStore, data.exchangeNum);
                TDGAVirtualCurrency.OnChargeRequest("" + data.id, data.content, data.rechargeNum, "", data.exchangeNum, "MI Test1");

                SoundManager.instance.PlayNewAUD(SoundManager.BuyOK, false);
            }
            else if (chargeResp.data.status == -1)
            {//充值失败
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "充值失败，请重新尝试");
            }
            else if (chargeResp.data.status == 0)
            {//充值进行中
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "充值进行中，请稍后");
            }
        }
    }
}
