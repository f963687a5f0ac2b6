/*
 * Shows one entry of the second game-mode list from a GameInfo: a background and coin image chosen
 * by rule id, the player count, entry fee, rule text, a second fee figure and the required level.
 * SetGameMode1Info starts a staggered animation through a coroutine. It dims the entry and shows a
 * clock icon when the player's level is below openlevel. The Animator is fetched in Awake and set
 * to state 0. SetScaleDown enlarges the entry to 105% and SetScaleUp restores it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 决胜桌模式Item
/// date: 2016/9/6
/// </summary>
public class Pop_GameMode1_Item : MonoBehaviour
{
    public Text text_peopleNum;
    public Text text_entryFee;
    public Text text_gameType;

    public Image img_bg;
    public Image image_entryFee;
    public Image img_clock;

    public Text text_bm_entryFee;
    public Text text_openLv;

    public GameInfo gameMode1_item_info;

    private Animator anim_gameMode1;

    private void Awake()
    {
        anim_gameMode1 = transform.GetComponent<Animator>();
        anim_gameMode1.SetInteger("Mode1EffectState", 0);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetGameMode1Info(GameInfo _info, int _index)
    {
        gameMode1_item_info = _info;

        //根据情况是否显示锁定按钮，以及是否可以点击进入

        int _modeindex = 0;

        // Rule ids 8 to 11 map to indices 0 to 3, and anything else maps to 4. The same index
        // picks both the background and the coin sprite. For example, ruleid 10 loads
        // "mode1_info2" and "mode1_coinNum2".
        if (_info.ruleid == 8)
        {
            _modeindex = 0;
        }
        else if (_info.ruleid == 9)
        {
            _modeindex = 1;
        }
        else if (_info.ruleid == 10)
        {
            _modeindex = 2;
        }
        else if (_info.ruleid == 11)
        {
            _modeindex = 3;
        }
        else
        {
            _modeindex = 4;
        }

        string m_sp = "mode1_info" + _modeindex;
        img_bg.overrideSprite = ToolFunc.loadSprite(m_sp);

        m_sp = "mode1_coinNum" + _modeindex;
        image_entryFee.overrideSprite = ToolFunc.loadSprite(m_sp);

        text_peopleNum.text = string.Empty + _info.size;
        // The fee and level texts reuse the MODE0_INFO prefixes and suffixes, the same ones the
        // first mode list uses.
        text_entryFee.text = StaticText.MODE0_INFO[0] + _info.entryfee + StaticText.MODE0_INFO[1];
        text_gameType.text = _info.ruleInfo;

        // This second fee figure is eight times the entry fee, so an entryfee of 100 shows "800".
        text_bm_entryFee.text = string.Empty + _info.entryfee * 8;
        text_openLv.text = StaticText.MODE0_INFO[2] + _info.openlevel + StaticText.MODE0_INFO[3];

        EffectRun(_index);

        //选择背景透明度
        CanvasGroup _canvasGroup = img_bg.GetComponent<CanvasGroup>();
        // The entry is unlocked at or above openlevel, which gives full opacity and hides the
        // clock. Below openlevel it gets half opacity and shows the clock.
        if (PlayerManager.Instance.SelfInfo.level >= _info.openlevel)
        {
            _canvasGroup.alpha = 1;
            img_clock.gameObject.SetActive(false);
        }
        else
        {
            _canvasGroup.alpha = 0.5f;
            img_clock.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 动画
    /// </summary>
    public void EffectRun(int _index)
    {
        // The delay grows by one second per index: 0.5 s for index 0 and 1.5 s for index 1.
        StartCoroutine(EffectRun(0.5f + _index * 1));
    }

    public IEnumerator EffectRun(float _time)
    {
        yield return new WaitForSeconds(_time);
        // The effect starts only after the delay, when Mode1EffectState moves from Awake's 0 to 1.
        anim_gameMode1.SetInteger("Mode1EffectState", 1);
    }


    public void SetScaleDown()
    {
        Debug.Log("SetScaleDown");
        RectTransform rect = transform.GetComponent<RectTransform>();
        rect.localScale = new Vector3(1.05f, 1.05f, 1.05f);
    }


    public void SetScaleUp()
    {
        Debug.Log("SetScaleUp");
        RectTransform rect = transform.GetComponent<RectTransform>();
        rect.localScale = new Vector3(1f, 1f, 1f);
    }
}
