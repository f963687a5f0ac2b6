/*
 * Offers 1v1 game choices in a horizontally scrolling pop-up. PopGameMode0Open activates the panel
 * and requests the games with ChooseGame(1, ...). On success the first reply builds one card per
 * GameInfo, and later replies only rerun each card's effect. Clicking a card while
 * ToolFunc.canClick is set stores the game and its rule id on PlayerManager and sends an
 * enrollment; a true result opens the 1v1 enrollment panel. The animator integer PopGameMode0State
 * goes 0 on open, then 1, 2 and 3, and state 3 also deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_GameMode0 : MonoBehaviour {

    private const int ITEM_X = 10;
    private const int ITEM_X_SPACE = 10;
    private const int ITEM_WIDTH = 246;

    private Animator anim_pop_gameMode0;
    public ScrollRect scrollRect_panel;
    public Transform add_gameMode0_item;
    public GameObject pfb_gameMode0_item;

    private Pop_GameMode0_Item[] go_gameMode0_item;

    // Use this for initialization
    void Awake() {
        anim_pop_gameMode0 = transform.GetComponent<Animator>();
        anim_pop_gameMode0.SetInteger("PopGameMode0State", 0);
    }
    void Start() {

    }
    void Update() {

    }

    public void PopGameMode0Open()
    {
        this.gameObject.SetActive(true);
        anim_pop_gameMode0.SetInteger("PopGameMode0State", 0);

        Messager.Instance.ChooseGame(1, OnChoose1on1Complete);
    }

    private void OnChoose1on1Complete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            ChooseGameResp resp = JsonParser.ToObject<ChooseGameResp>(s);
            SoundManager.instance.PlayNewAUD(6, false);
            UpdateGameMode0Info(resp.data);
            // The scroll view is made visible only after a successful reply, so a failed request
            // leaves it as it was.
            scrollRect_panel.gameObject.SetActive(true);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    private void UpdateGameMode0Info(GameInfo[] _infos)
    {
        // go_gameMode0_item is never reset in this class, so cards are built once; later replies
        // keep the first card contents and only call EffectRun on each card.
        if (go_gameMode0_item == null)
        {
            // TournamentsId is reset to 0 only when the cards are first built.
            PlayerManager.Instance.TournamentsId = 0;
            go_gameMode0_item = new Pop_GameMode0_Item[_infos.Length];
            RectTransform rt = add_gameMode0_item.transform.GetComponent<RectTransform>();
            float rty = rt.sizeDelta.y;

            // Container width is a 10-unit margin plus 256 units (246 card + 10 gap) per game,
            // e.g. 4 games give 10 + 256 * 4 = 1034.
            rt.sizeDelta = new Vector2(ITEM_X + (ITEM_WIDTH + ITEM_X_SPACE) * _infos.Length, rty);

            for (int i = 0; i < go_gameMode0_item.Length; i++)
            {
                GameObject _pfb = (GameObject)Instantiate(pfb_gameMode0_item);
                go_gameMode0_item[i] = _pfb.GetComponent<Pop_GameMode0_Item>();
                go_gameMode0_item[i].SetGameMode0Info(_infos[i], i);
                ToolFunc.AddChild(_pfb.transform, add_gameMode0_item);
                _pfb.name = "Pop_GameMode0_Info" + i;
                ToolFunc.setScrollRectItem(_pfb, scrollRect_panel, i, PopGameMode0ItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
            for (int i = 0; i < go_gameMode0_item.Length; i++)
            {
                go_gameMode0_item[i].EffectRun(i);
            }
        }
        
        
    }

    public void PopGameMode0ItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            // The GameInfo is read back from the card at the clicked index, which matches the loop
            // index passed to setScrollRectItem.
            GameInfo gi = go_gameMode0_item[_index].gameMode0_item_info;
            int _ruleId = gi.ruleid;
            PlayerManager.Instance.CurGameInfo = gi;
            PlayerManager.Instance.RuleId = _ruleId;
            Messager.Instance.EnrollGame(_ruleId, OnEnrollGameComplete);
        }

        
    }
    private void OnEnrollGameComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            SoundManager.instance.PlayNewAUD(8, true);
            EnrollGameResp resp = JsonParser.ToObject<EnrollGameResp>(s);
            // resp.data is a success flag. A successful header with data false still shows a fixed
            // enrollment-failed warning.
            if (resp.data)
            {
                MainMenuMain.instance.PopEnrollGame1V1Open(true);
                // The enrollment panel is opened before initData is called on it.
                MainMenuMain.instance.panel_pop_enrollGame1V1.initData();
            }
            else
            {
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "报名失败！！！");
            }
            
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    public void PopGameMode0On()
    {
        anim_pop_gameMode0.SetInteger("PopGameMode0State", 1);
    }
    public void PopGameMode0Close()
    {
        anim_pop_gameMode0.SetInteger("PopGameMode0State", 2);
        
    }
    public void PopGameMode0Off()
    {
        anim_pop_gameMode0.SetInteger("PopGameMode0State", 3);
        // State 3 is set before the object is deactivated, since SetActive(false) stops the
        // animator.
        this.gameObject.SetActive(false);
    }

}
