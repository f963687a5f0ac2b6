/*
 * Shows the result of a cue upgrade. InitData takes the cue's pre-upgrade info and works out the
 * post-upgrade star count and grade itself. It draws the current stat bars with an overlay of stat
 * plus added amount, and switches on either the star-up or the grade-up header. Open and Close
 * play animator clips, and CloseEvent deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_CueLvUp : MonoBehaviour {

    public Button btn_close;

    public GameObject obj_lvUpStar;
    public GameObject obj_lvUpGrade;

    public Panel_GameCue pfb_cue;

    public Image image_cueQuality;

    public Image[] image_star;

    public Image[] image_pro;

    public Image[] image_proAdd;

    public Text[] text_cueInfo;

    public Text[] text_proAdd;

    private Animator anim_pop_cueLvUp;

    private void Awake()
    {
        anim_pop_cueLvUp = transform.GetComponent<Animator>();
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
    public void InitData(PackageCueInfo _data, int _lvUpType)
    {
        obj_lvUpStar.gameObject.SetActive(false);
        obj_lvUpGrade.gameObject.SetActive(false);

        // A type of 0 shows the star-up header, and any other value shows the grade-up header.
        if (_lvUpType == 0)
        {
            obj_lvUpStar.gameObject.SetActive(true);
        }
        else
        {
            obj_lvUpGrade.gameObject.SetActive(true);
        }

        AllItemCueData _cueData = ToolFunc.searchCue(_data.itemid);
        pfb_cue.UpdateCue(_cueData.Itemid);

        int _grade = ToolFunc.getGrade(_data.grade);
        int _gradeAdd = _grade;
        int _gradeMax = ToolFunc.getGrade(_data.gradeMax);

        int _cueStar = _data.star;
        int _cueStarAdd = 0;

        // Repeats the step rule used in the info panel's preview. For example, 4 stars becomes 5
        // at the same grade, while 5 stars becomes 0 stars at grade + 1 when the grade is below
        // gradeMax.
        if (_cueStar < 5)
        {
            _cueStarAdd = _cueStar + 1;
        }
        else
        {
            _cueStarAdd = 0;
            if (_grade < _gradeMax)
            {
                _gradeAdd = _grade + 1;
            }
        }
        

        // The stars drawn are the post-upgrade count, so a star-up from 2 shows three stars.
        for (int i = 0; i < image_star.Length; i++)
        {
            if (i < _cueStarAdd)
            {
                image_star[i].gameObject.SetActive(true);
            }
            else
            {
                image_star[i].gameObject.SetActive(false);
            }
        }

        string _strQuality = "p_quality_" + _gradeAdd;
        Debug.Log("_cueGradeAdd name : " + _strQuality);
        image_cueQuality.overrideSprite = ToolFunc.loadSprite(_strQuality);
        image_cueQuality.SetNativeSize();

        // 力度 强度 旋转 图片上文字取整数
        text_cueInfo[0].text = "" + _data.power;
        text_cueInfo[1].text = "" + _data.spin;
        text_cueInfo[2].text = "" + _data.line;
        image_pro[0].fillAmount = (float)_data.power / (float)_data.powerMax;
        image_pro[1].fillAmount = (float)_data.spin / (float)_data.spinMax;
        image_pro[2].fillAmount = (float)_data.line / (float)_data.lineMax;

        // The overlay bar fills to the upgraded value. With power 40, powerAdd 10 and powerMax 80,
        // it fills to 0.625 against a base fill of 0.5.
        image_proAdd[0].fillAmount = (float)(_data.power + _data.powerAdd) / (float)_data.powerMax;
        image_proAdd[1].fillAmount = (float)(_data.spin + _data.spinAdd) / (float)_data.spinMax;
        image_proAdd[2].fillAmount = (float)(_data.line + _data.lineAdd) / (float)_data.lineMax;

        // 力度 强度 旋转 图片上文字取整数
        text_proAdd[0].text = "+" + _data.powerAdd;
        text_proAdd[1].text = "+" + _data.spinAdd;
        text_proAdd[2].text = "+" + _data.lineAdd;
    }

    public void Open()
    {
        SoundManager.instance.PlayNewAUD(SoundManager.ItemObtain, false);
        gameObject.SetActive(true);
        anim_pop_cueLvUp.Play("PopCueLvUpOpen");    
    }
    public void OpenEvent()
    {
        anim_pop_cueLvUp.Play("PopCueLvUpOn");
    }
    public void Close()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_cueLvUp.Play("PopCueLvUpClose");
    }
    public void CloseEvent()
    {
        gameObject.SetActive(false);
    }

}
