/*
 * Shows one hero of the backpack and lets the player switch to it. UpdateHero loads the icon, the
 * name image and a background from the item id and the row index. It shows either the in-use
 * marker or the use button, based on useflag, along with the hero's bonus description. Using the
 * hero sends a request with gid and itemid. On success, the returned role replaces the player
 * record, the main menu redraws, and the package panel reloads tab 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_PackageHero : MonoBehaviour
{

    public Image image_itemIcon;
    public Image image_bg;
    public Image image_Name;
    public Text text_itemInfo;
    public Image image_using;
    public Button button_use;

    public PackageHeroInfo pakcageHeroInfo;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateHero(PackageHeroInfo _data, int _index)
    {
        pakcageHeroInfo = _data;

        AllHeroData hero = ToolFunc.searchHero(pakcageHeroInfo.itemid);

        // Hero sprites are indexed from the item id. For example, 5001 gives 5001 % 5000 - 1 = 0,
        // which is used for both "shop_icon_hero0" and "shop_hero_name0".
        int _indexHero = pakcageHeroInfo.itemid % 5000 - 1;

        string m_spStr = "shop_icon_hero" + _indexHero;
        image_itemIcon.overrideSprite = ToolFunc.loadSprite(m_spStr);
        image_itemIcon.SetNativeSize();

        // Even row indices get background 0 and odd ones get background 1, so the rows alternate.
        m_spStr = "p_hero_bg" + _index % 2;
        image_bg.overrideSprite = ToolFunc.loadSprite(m_spStr);

        m_spStr = "shop_hero_name" + _indexHero;
        image_Name.overrideSprite = ToolFunc.loadSprite(m_spStr);
        image_Name.SetNativeSize();

        // Both controls are hidden first, then one is shown. A useflag of 0 shows the use button;
        // anything else shows the in-use marker.
        image_using.gameObject.SetActive(false);
        button_use.gameObject.SetActive(false);

        if (_data.useflag == 0)
        {
            button_use.gameObject.SetActive(true);
        }
        else
        {
            image_using.gameObject.SetActive(true);
        }

        text_itemInfo.text = string.Empty + hero.addtypedesc;
    }

    public void SetScaleDown()
    {
        // Scaling applies only to the background image, not to the whole row.
        RectTransform rect = image_bg.transform.GetComponent<RectTransform>();
        rect.localScale = new Vector3(1.05f, 1.05f, 1.05f);
    }

    public void SetScaleUp()
    {
        RectTransform rect = image_bg.transform.GetComponent<RectTransform>();
        rect.localScale = new Vector3(1f, 1f, 1f);
    }

    public void UseButtonClick()
    {
        Messager.Instance.UseGoods(pakcageHeroInfo.gid, pakcageHeroInfo.itemid, OnUseItemComplete);
    }

    private void OnUseItemComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            UseGoodsResp useGoodsResp = JsonParser.ToObject<UseGoodsResp>(s);
            SoundManager.instance.PlayNewAUD(SoundManager.ButtonOK, false);
            PlayerManager.Instance.SelfInfo = useGoodsResp.data.role;
            MainMenuMain.instance.UpdateMainMenuData();
            MainMenuMain.instance.panel_pop_package.PopPackageLableButtonClick(2);

            Umeng.GA.Use(Statics.UME_HERO + pakcageHeroInfo.itemid, 1, 0);
            TDGAItem.OnUse(Statics.UME_HERO + pakcageHeroInfo.itemid, 1);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
