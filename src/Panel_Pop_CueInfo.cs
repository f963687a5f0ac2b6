/*
 * Shows one owned cue's current state and, unless the cue is maxed, a preview of its next upgrade.
 * InitData fills every widget from a PackageCueInfo and stores it, together with the star-or-grade
 * choice and which level-up button may act, in fields that the click handlers read later.
 * OnButtonLvUpClick sends either a star-up or a grade-up request, and both completion handlers
 * refresh the package list, open the level-up popup and then call InitData again with the upgraded
 * cue. Open and Close only start animator clips; the GameObject is switched off only in
 * CloseEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_CueInfo : MonoBehaviour {

    public Button btn_close;

    public Text text_cueName;

    public Panel_GameCue pfb_cue;

    public Image image_cueQuality;

    public Image[] image_star;

    public Image[] image_pro;

    public Text[] text_cueInfo;

    public GameObject panel_add;

    public GameObject panel_max;

    public Image[] image_title;

    public Image image_cueQualityAdd;

    public Image[] image_starAdd;

    public Text[] text_proAdd;

    public Text text_exp;

    public Image image_exp;

    public GameObject obj_icon;

    public Text text_money;

    public Button[] button_LvUp;

    public Material myMaterial;

    /// <summary>
    /// True when the next upgrade adds a star and false when it raises the grade. InitData sets it,
    /// and OnButtonLvUpClick reads it to pick the request.
    /// </summary>
    private bool isStarUp;

    public PackageCueInfo packageCueInfo;

    private Animator anim_pop_cueInfo;

    /// <summary>
    /// One flag per level-up button, with index 0 for star-up and index 1 for grade-up. A flag is
    /// true only when the cue's exp has reached upExp, and OnButtonLvUpClick sends nothing while it
    /// is false.
    /// </summary>
    private bool[] isButtonCanClick;

    private void Awake() {
        anim_pop_cueInfo = transform.GetComponent<Animator>();
        isButtonCanClick = new bool[2];
    }

    void Start () {
	
	}

    void Update () {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData(PackageCueInfo _info)
    {
        // Kept for OnButtonMaxClick, OnButtonLvUpClick and the completion handlers, which all use
        // this stored cue.
        packageCueInfo = _info;

        AllItemCueData _cueData = ToolFunc.searchCue(packageCueInfo.itemid);

        text_cueName.text = _cueData.name;
        pfb_cue.UpdateCue(_cueData.Itemid);

        int _grade = ToolFunc.getGrade(packageCueInfo.grade);
        // The sprite name ends in the converted grade, so a converted grade of 3 loads
        // "p_quality_3".
        string _qualityName = "p_quality_" + _grade;
        image_cueQuality.overrideSprite = ToolFunc.loadSprite(_qualityName);
        image_cueQuality.SetNativeSize();

        int _gradeMax = ToolFunc.getGrade(packageCueInfo.gradeMax);

        int _cueStar = packageCueInfo.star;
        // Turns on the first star images, one per star. A cue with 3 stars and five images shows
        // images 0 to 2 and hides 3 and 4.
        for (int i = 0; i < image_star.Length; i++)
        {
            if (i < _cueStar)
            {
                image_star[i].gameObject.SetActive(true);
            }
            else
            {
                image_star[i].gameObject.SetActive(false);
            }
        }

        // 力度 强度 旋转 图片上文字取整数
        text_cueInfo[0].text = "" + packageCueInfo.power;
        text_cueInfo[1].text = "" + packageCueInfo.spin;
        text_cueInfo[2].text = "" + packageCueInfo.line;
        // Each bar fills to the stat's share of its maximum. For example, power 40 with powerMax
        // 80 gives a fill of 0.5.
        image_pro[0].fillAmount = (float)packageCueInfo.power / (float)packageCueInfo.powerMax;
        image_pro[1].fillAmount = (float)packageCueInfo.spin / (float)packageCueInfo.spinMax;
        image_pro[2].fillAmount = (float)packageCueInfo.line / (float)packageCueInfo.lineMax;
        
        panel_add.gameObject.SetActive(false);
        panel_max.gameObject.SetActive(false);

        // An upExp of 0 means the cue has no further upgrade, so only the max panel shows.
        // Otherwise the add panel shows the preview.
        if (packageCueInfo.upExp == 0)
        {
            panel_max.gameObject.SetActive(true);
        }
        else
        {
            panel_add.gameObject.SetActive(true);

            for (int i = 0; i < image_title.Length; i++)
            {
                image_title[i].gameObject.SetActive(false);
            }

            int _nextGrade = 0;
            int _nextStar = 0;
            
            // Below 5 stars the next step adds a star at the same grade, so 3 stars at grade 2
            // previews 4 stars at grade 2. At 5 stars the preview resets to 0 stars, and if the
            // grade is below gradeMax it shows the next grade; for example, grade 2 with max 4
            // previews grade 3.
            if (_cueStar < 5)
            {
                image_title[0].gameObject.SetActive(true);
                _nextGrade = _grade;
                _nextStar = _cueStar + 1;
                isStarUp = true;
            }
            else
            {
                _nextStar = 0;
                if (_grade < _gradeMax)
                {
                    _nextGrade = _grade + 1;
                    image_title[1].gameObject.SetActive(true);
                }
                isStarUp = false;
            }     
           
            _qualityName = "p_quality_" + _nextGrade;
            image_cueQualityAdd.overrideSprite = ToolFunc.loadSprite(_qualityName);
            image_cueQualityAdd.SetNativeSize();

            for (int i = 0; i < image_starAdd.Length; i++)
            {
                if (i < _nextStar)
                {
                    image_starAdd[i].gameObject.SetActive(true);
                }
                else
                {
                    image_starAdd[i].gameObject.SetActive(false);
                }
            }
            // 力度 强度 旋转 图片上文字取整数                              
            text_proAdd[0].text = "+" + packageCueInfo.powerAdd;
            text_proAdd[1].text = "+" + packageCueInfo.spinAdd;
            text_proAdd[2].text = "+" + packageCueInfo.lineAdd;

            // 经验
            text_exp.text = "" + packageCueInfo.exp + "/" + packageCueInfo.upExp;
            // Shows exp progress toward the next upgrade. For example, exp 30 with upExp 120
            // displays "30/120" and fills the bar to 0.25.
            image_exp.fillAmount = (float)packageCueInfo.exp / (float)packageCueInfo.upExp;

            int _moneyType;
            int _moneyNum;

            // Gold is the cost whenever needGold is positive, and diamonds are shown only when it
            // is not. The type passed to addMoneyIcon is 1 for gold and 2 for diamonds.
            if (packageCueInfo.needGold > 0)
            {
                _moneyType = 1;
                _moneyNum = packageCueInfo.needGold;
            }
            else
            {
                _moneyType = 2;
                _moneyNum = packageCueInfo.needDiamond;
            }         

            ToolFunc.addMoneyIcon(_moneyType, obj_icon);
            text_money.text = "" + _moneyNum;

            // Hides both buttons and clears their flags before one is chosen below.
            // isButtonCanClick has two entries, so button_LvUp must not hold more than two
            // buttons.
            for (int i = 0; i < button_LvUp.Length; i++)
            {
                button_LvUp[i].gameObject.SetActive(false);
                isButtonCanClick[i] = false;
            }

            if (isStarUp)
            {
                button_LvUp[0].gameObject.SetActive(true);
                // Below the required exp the button keeps myMaterial and its flag stays false.
                // Once exp reaches upExp, the material is cleared and the click is allowed.
                if (packageCueInfo.exp < packageCueInfo.upExp)
                {
                    button_LvUp[0].image.material = myMaterial;
                }
                else
                {
                    button_LvUp[0].image.material = null;
                    isButtonCanClick[0] = true;
                }
            }
            else
            {
                button_LvUp[1].gameObject.SetActive(true);
                if (packageCueInfo.exp < packageCueInfo.upExp)
                {
                    button_LvUp[1].image.material = myMaterial;
                }
                else
                {
                    button_LvUp[1].image.material = null;
                    isButtonCanClick[1] = true;
                }
            }

        }
    }


    public void OnButtonMaxClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        MainMenuMain.instance.panel_pop_cueMax.Open();
        MainMenuMain.instance.panel_pop_cueMax.InitData(packageCueInfo);
    }

    public void OnButtonLvUpClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        // The request matches the preview InitData last drew, and nothing is sent unless that
        // button's flag was set.
        if (isStarUp)
        {
            if (isButtonCanClick[0] == true)
                Messager.Instance.CueStarUp(packageCueInfo.gid, OnCueStarUpComplete);
        }
        else
        {
            if (isButtonCanClick[1] == true)
                Messager.Instance.CueGradeUp(packageCueInfo.gid, OnCueGradeUpComplete);
        }
    }

    void OnCueStarUpComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            CueStarUpResp _data = JsonParser.ToObject<CueStarUpResp>(s);
            // The level-up popup gets the stored cue before InitData replaces it with the server's
            // data, so it receives the pre-upgrade values. The second InitData argument is 0 for a
            // star-up.
            MainMenuMain.instance.panel_pop_package.PopPackageLableButtonClick(0);
            MainMenuMain.instance.panel_pop_cueLvUp.Open();
            MainMenuMain.instance.panel_pop_cueLvUp.InitData(packageCueInfo, 0);
            InitData(_data.data);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    void OnCueGradeUpComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            // The grade-up response is parsed with the same response type as the star-up. Type 1
            // tells the level-up popup to show its grade-up header.
            CueStarUpResp _data = JsonParser.ToObject<CueStarUpResp>(s);
            MainMenuMain.instance.panel_pop_package.PopPackageLableButtonClick(0);
            MainMenuMain.instance.panel_pop_cueLvUp.Open();
            MainMenuMain.instance.panel_pop_cueLvUp.InitData(packageCueInfo, 1);
            InitData(_data.data);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    public void Open()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        gameObject.SetActive(true);
        // Activation must come before Play so that the Animator is running when the open clip
        // starts.
        anim_pop_cueInfo.Play("PopCueInfoOpen");     
    }
    public void OpenEvent()
    {
        anim_pop_cueInfo.Play("PopCueInfoOn");
    }
    public void Close()
    {
        // Only plays the close clip. The panel stays active until CloseEvent runs.
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_cueInfo.Play("PopCueInfoClose");
    }
    public void CloseEvent()
    {
        gameObject.SetActive(false);    
    }
}
