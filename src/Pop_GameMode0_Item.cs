/*
 * Shows one entry of the first game-mode list from a GameInfo: a background chosen by rule id, the
 * player count, entry fee, rule text and required level. SetGameMode0Info also starts a staggered
 * entry animation through a coroutine. It dims the entry and shows a clock icon when the player's
 * level is below openlevel. The Animator is fetched in Awake and set to state 0, so it must be on
 * the same object. SetScaleDown enlarges the entry to 105% and SetScaleUp restores it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 孤胆射手模式item
/// date: 2016/9/6
/// </summary>
public class Pop_GameMode0_Item : MonoBehaviour
{
    public Text text_peopleNum;
    public Text text_entryFee;
    public Text text_gameType;

    public Text text_gameLv;

    public Image img_bg;
    public Image img_clock;

    public GameInfo gameMode0_item_info;

    private Animator anim_gameMode0;

    private void Awake()
    {
        anim_gameMode0 = transform.GetComponent<Animator>();
        anim_gameMode0.SetInteger("ModeEffectState", 0);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetGameMode0Info(GameInfo _info, int _index)
    {
        gameMode0_item_info = _info;

        //根据情况是否显示锁定按钮，以及是否可以点击进入

        int _modeindex = 0;

        // Rule ids 1 to 4 map to background indices 0 to 3, and any other id uses index 4. For
        // example, ruleid 3 loads "mode0_info2".
        if (gameMode0_item_info.ruleid == 1)
        {
            _modeindex = 0;
        }
        else if (gameMode0_item_info.ruleid == 2)
        {
            _modeindex = 1;
        }
        else if (gameMode0_item_info.ruleid == 3)
        {
            _modeindex = 2;
        }
        else if (gameMode0_item_info.ruleid == 4)
        {
            _modeindex = 3;
        }
        else
        {
            _modeindex = 4;
        }

        string m_sp = "mode0_info" + _modeindex;
        img_bg.overrideSprite = ToolFunc.loadSprite(m_sp);

        text_peopleNum.text = string.Empty + gameMode0_item_info.size;
        // The fee and level lines are each wrapped in a prefix and suffix from
        // StaticText.MODE0_INFO: entries 0 and 1 for the fee, entries 2 and 3 for the level.
        text_entryFee.text = StaticText.MODE0_INFO[0] + _info.entryfee + StaticText.MODE0_INFO[1];
        text_gameType.text = gameMode0_item_info.ruleInfo;
        text_gameLv.text = StaticText.MODE0_INFO[2] + gameMode0_item_info.openlevel + StaticText.MODE0_INFO[3];

        EffectRun(_index);

        //选择背景透明度
        CanvasGroup _canvasGroup = img_bg.GetComponent<CanvasGroup>();
        // The entry counts as unlocked when the player's level is at least openlevel. Unlocked
        // entries get full opacity and no clock; locked ones get half opacity with the clock
        // shown.
        if (PlayerManager.Instance.SelfInfo.level >= gameMode0_item_info.openlevel)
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
        // Each index waits one second longer than the one before it. Index 0 plays after 0.5 s and
        // index 2 after 2.5 s, so the list animates in one entry at a time.
        StartCoroutine(EffectRun(0.5f + _index * 1));
    }

    IEnumerator EffectRun(float _time)
    {
        Debug.Log("EffectRun : " + _time);
        yield return new WaitForSeconds(_time);
        // Setting ModeEffectState to 1 after the wait plays the effect. Awake left it at 0.
        anim_gameMode0.SetInteger("ModeEffectState", 1);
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
