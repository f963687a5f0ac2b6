/*
 * Shows one coin pack from the shop with its name, price and a price-tier icon, and buys it
 * through Messager. On success, the role returned by the server replaces the player record and the
 * main menu is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Pop_MoneyCoin_Item : MonoBehaviour
{
    public Text text_itemName;
    public Text text_itemPrice;
    public Image image_coinIcon;

    private ShopCoinInfo data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCoinInfo(ShopCoinInfo data)
    {
        this.data = data;
        text_itemName.text = data.item.name;
        text_itemPrice.text = data.price.ToString();

        float _price = data.price;

        int _coinIcon = 0;

        // Prices fall into tiers 30 wide: 0 to under 30 uses icon 0, 30 to under 60 uses icon 1,
        // and so on up to 120. Negative prices and prices of 120 or more use icon 4. For example,
        // 75 gives "m_coinIcon2".
        if (_price >= 0 && _price < 30)
        {
            _coinIcon = 0;
        }
        else if (_price >= 30 && _price < 60)
        {
            _coinIcon = 1;
        }
        else if (_price >= 60 && _price < 90)
        {
            _coinIcon = 2;
        }
        else if (_price >= 90 && _price < 120)
        {
            _coinIcon = 3;
        }
        else
        {
            _coinIcon = 4;
        }

        string m_spr = "m_coinIcon" + _coinIcon;
        image_coinIcon.overrideSprite = ToolFunc.loadSprite(m_spr);
        image_coinIcon.SetNativeSize();
    }

    public void BuyCoinsButtonClick()
    {
        Messager.Instance.BuyGoods(data.shopid, data.item.itemid, OnBuyCoinsComplete);
    }

    private void OnBuyCoinsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            BuyGoodsResp buyGoodsResp = JsonParser.ToObject<BuyGoodsResp>(s);
            // A successful purchase shows two warnings: first the server's header text, then the
            // purchase message.
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
            // The whole player record is replaced by the role in the reply, and UpdateMainMenuData
            // then redraws from it.
            PlayerManager.Instance.SelfInfo = buyGoodsResp.data.role;
            MainMenuMain.instance.UpdateMainMenuData();
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_BUY_OK);
            SoundManager.instance.PlayNewAUD(SoundManager.ItemObtain, false);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
