/*
 * Shows a cue as it would be at its top grade. It uses the cue's gradeMax sprite and the maximum
 * power, spin and line values. InitData only sets text and sprite, and the star and bar arrays are
 * left unchanged. Open, Close and the two event methods drive the animator as in the other cue
 * popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_CueMax : MonoBehaviour {

    public Button btn_close;

    public Panel_GameCue pfb_cue;

    public Image image_cueQuality;

    public Image[] image_star;

    public Image[] image_pro;

    public Text[] text_cueInfo;

    private Animator anim_pop_cueMax;

	private void Awake()
	{
		anim_pop_cueMax = transform.GetComponent<Animator>();
	}

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData(PackageCueInfo _data)
    {
        AllItemCueData _cueData = ToolFunc.searchCue(_data.itemid);
        pfb_cue.UpdateCue(_cueData.Itemid);

        int _gradeMax = ToolFunc.getGrade(_data.gradeMax);
        // The quality sprite comes from gradeMax rather than the current grade, so the panel
        // always shows the top quality.
        string _strQuality = "p_quality_" + _gradeMax;
        image_cueQuality.overrideSprite = ToolFunc.loadSprite(_strQuality);
        image_cueQuality.SetNativeSize();

        // 力度 强度 旋转 图片上文字取整数
        text_cueInfo[0].text = "" + _data.powerMax;
        text_cueInfo[1].text = "" + _data.spinMax;
        text_cueInfo[2].text = "" + _data.lineMax;
    }

    public void Open()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        gameObject.SetActive(true);
        anim_pop_cueMax.Play("PopCueMaxOpen");
    }
    public void OpenEvent()
    {
        anim_pop_cueMax.Play("PopCueMaxOn");
    }
    public void Close()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_cueMax.Play("PopCueMaxClose");
    }
    public void CloseEvent()
    {
        gameObject.SetActive(false);
    }
}
