/*
 * Fills one cue entry of the backpack: the name from the cue table, a row of stars, a quality
 * frame, either the in-use marker or the use button, three stat values, and a preview in pfb_cue.
 * UseButtonClick asks the server to equip the cue. On success, the returned role replaces the
 * player record and the package panel reloads tab 0, which rebuilds these entries. Analytics calls
 * then log the use under the cue item id.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Pop_PackageCue_Item : MonoBehaviour
{
    public Text text_cueName;
    public Image image_using;
    public Button button_use;

    public Image image_cueQuality;
    public Text[] text_cueInfoName;
    public Image[] image_star;
    public Text[] text_cueInfo;

    public PackageCueInfo packageCueInfo;

    public Panel_GameCue pfb_cue;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateCue(PackageCueInfo _data)
    {
        packageCueInfo = _data;

        AllItemCueData cue = ToolFunc.searchCue(packageCueInfo.itemid);

        text_cueName.text = cue.name;

        // Stars are switched on for indices below the star count. With 5 images and star 3, images
        // 0–2 show and images 3–4 are hidden.
        for (int i = 0; i < image_star.Length; i++)
        {
            if (i < packageCueInfo.star)
            {
                image_star[i].gameObject.SetActive(true);
            }
            else
            {
                image_star[i].gameObject.SetActive(false);
            }
        }

        // The grade goes through ToolFunc.getGrade, and the result picks the quality sprite named
        // "p_quality_" followed by that number.
        int gradeNum = ToolFunc.getGrade(_data.grade);

        string m_sp = "p_quality_" + gradeNum;
        image_cueQuality.overrideSprite = ToolFunc.loadSprite(m_sp);
        image_cueQuality.SetNativeSize();

        // Both controls are enabled first, then one is hidden. A useflag of 0 keeps the use
        // button; any other value keeps the in-use marker.
        image_using.gameObject.SetActive(true);
        button_use.gameObject.SetActive(true);

        if (_data.useflag == 0)
        {
            image_using.gameObject.SetActive(false);
        }
        else
        {
            button_use.gameObject.SetActive(false);
        }

        // Labels come from SHOP_CUE_INFO by position, so it needs at least as many entries as
        // text_cueInfoName has. The three value fields hold power, spin and line, in that order.
        for (int i = 0; i < text_cueInfoName.Length; i++)
        {
            text_cueInfoName[i].text = StaticText.SHOP_CUE_INFO[i];
        }

        text_cueInfo[0].text = string.Empty + packageCueInfo.power;
        text_cueInfo[1].text = string.Empty + packageCueInfo.spin;
        text_cueInfo[2].text = string.Empty + packageCueInfo.line;

        pfb_cue.UpdateCue(cue.Itemid);
    }

    public void UseButtonClick()
    {
        Messager.Instance.UseGoods(packageCueInfo.gid, packageCueInfo.itemid, OnUseItemComplete);
    }

    private void OnUseItemComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            UseGoodsResp useGoodsResp = JsonParser.ToObject<UseGoodsResp>(s);
            PlayerManager.Instance.SelfInfo = useGoodsResp.data.role;
            SoundManager.instance.PlayNewAUD(SoundManager.ButtonOK, false);
            MainMenuMain.instance.panel_pop_package.PopPackageLableButtonClick(0);

            Umeng.GA.Use(Statics.UME_CUE + packageCueInfo.itemid, 1, 0);
            TDGAItem.OnUse(Statics.UME_CUE + packageCueInfo.itemid, 1);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
