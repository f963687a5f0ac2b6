/*
 * Opens the eight-player tournament picker, requests game list type 2 and builds one horizontal
 * scroll row per game on the first successful reply; later replies only rerun each row's effect. A
 * row click that ToolFunc.canClick allows stores the chosen game and rule id on PlayerManager and
 * sends a tournament enrollment. Its reply saves the tournament id, opens the eight-player wait
 * panel and fills a head for each returned role. The animator integer PopGameMode1State is set to
 * 0, 1, 2 or 3 by the open, on, close and off methods.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Eight-player tournament picker; asks for game list type 2 and enrolls in the chosen tournament.
/// </summary>
public class Panel_Pop_GameMode1 : MonoBehaviour
{

    private const int ITEM_X = 10;
    private const int ITEM_X_SPACE = 10;
    private const int ITEM_WIDTH = 246;

    private Animator anim_pop_gameMode1;
    public ScrollRect scrollRect_panel;
    public Transform add_gameMode1_item;
    public GameObject pfb_gameMode1_item;

    /// <summary>
    /// Null until the first successful list reply; nothing in this class sets it back to null, so
    /// the rows are built once per panel instance.
    /// </summary>
    private Pop_GameMode1_Item[] go_gameMode1_item;
    private bool testHeadImageStop;
    private int testTime;

    // Use this for initialization
    void Awake() {
        anim_pop_gameMode1 = transform.GetComponent<Animator>();
        anim_pop_gameMode1.SetInteger("PopGameMode1State", 0);
    }
    void Start() {

    }
    void Update() {

    }

    public void PopGameMode1Open()
    {
        this.gameObject.SetActive(true);
        // PopGameMode1Off leaves the state at 3, so each open sets it back to 0.
        anim_pop_gameMode1.SetInteger("PopGameMode1State", 0);

        Messager.Instance.ChooseGame(2, OnChooseTournamentsComplete);
    }

    private void OnChooseTournamentsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            ChooseGameResp resp = JsonParser.ToObject<ChooseGameResp>(s);
            SoundManager.instance.PlayNewAUD(6, false);
            UpdateGameMode1Info(resp.data);
            // The scroll view is shown only after a successful reply has built or refreshed the
            // rows.
            scrollRect_panel.gameObject.SetActive(true);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    private void UpdateGameMode1Info(GameInfo[] _infos)
    {
        if (go_gameMode1_item == null)
        {
            go_gameMode1_item = new Pop_GameMode1_Item[_infos.Length];
            RectTransform rt = add_gameMode1_item.transform.GetComponent<RectTransform>();
            float rty = rt.sizeDelta.y;

            // Same strip width as the one-on-one picker: 10 + 256 per game.
            rt.sizeDelta = new Vector2(ITEM_X + (ITEM_WIDTH + ITEM_X_SPACE) * _infos.Length, rty);

            for (int i = 0; i < go_gameMode1_item.Length; i++)
            {
                GameObject _pfb = (GameObject)Instantiate(pfb_gameMode1_item);
                go_gameMode1_item[i] = _pfb.GetComponent<Pop_GameMode1_Item>();
                go_gameMode1_item[i].SetGameMode1Info(_infos[i], i);
                ToolFunc.AddChild(_pfb.transform, add_gameMode1_item);
                _pfb.name = "Pop_GameMode1_Info" + i;
                ToolFunc.setScrollRectItem(_pfb, scrollRect_panel, i, PopGameMode1ItemClick);
            }
        }
        else
        {
            // A later list of a different length keeps the first layout; only the shared scroll
            // reference and the row effects are refreshed.
            ToolFunc.staticSR = scrollRect_panel;
            for (int i = 0; i < go_gameMode1_item.Length; i++)
            {
                go_gameMode1_item[i].EffectRun(i);
            }
        }
        
    }

    public void PopGameMode1ItemClick(int _index)
    {
        // When ToolFunc.canClick is false the press is ignored and nothing is enrolled.
        if (ToolFunc.canClick)
        {
            GameInfo gi = go_gameMode1_item[_index].gameMode1_item_info;
            int _ruleId = gi.ruleid;
            // These are set before the request, so they hold the chosen game even if enrollment
            // fails.
            PlayerManager.Instance.CurGameInfo = gi;
            PlayerManager.Instance.RuleId = _ruleId;
            Messager.Instance.EnrollTournaments(_ruleId, OnEnrollTournamentsComplete);
        }
        
    }
    private void OnEnrollTournamentsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            SoundManager.instance.PlayNewAUD(8, true);
            EnrollTournamentsResp resp = JsonParser.ToObject<EnrollTournamentsResp>(s);
            Debug.Log("tournamenetid " + resp.data.tournamentid);
            // The tournament id from the reply is kept for later tournament requests.
            PlayerManager.Instance.TournamentsId = resp.data.tournamentid;
            // The number of roles returned sets both the wait panel's size and how many heads are
            // filled below.
            int _length = resp.data.roles.Length;


            MainMenuMain.instance.PopEnrollGame8Open(true);
            // The wait panel is opened and sized to the number of roles already enrolled before
            // their heads are filled in.
            MainMenuMain.instance.panel_pop_enrollGame8.initData(_length);
            // The wait panel's enrollPlayerHead must have at least as many entries as there are
            // returned roles.
            for (int i = 0; i < _length; i++)
            {
                // Slots that already show a found player are skipped so they are not filled twice.
                if (!MainMenuMain.instance.panel_pop_enrollGame8.enrollPlayerHead[i].findPlayer)
                {
                    // The head index comes from the item id: 5003 % 5000 - 1 gives 2.
                    MainMenuMain.instance.panel_pop_enrollGame8.find(i, resp.data.roles[i].itemid % 5000 - 1);
                }
                
            }
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
   
    public void PopGameMode1On()
    {
        anim_pop_gameMode1.SetInteger("PopGameMode1State", 1);
    }
    public void PopGameMode1Close()
    {
        anim_pop_gameMode1.SetInteger("PopGameMode1State", 2);

    }
    public void PopGameMode1Off()
    {
        // The state is set to 3 before the object is deactivated; PopGameMode1Open reactivates it.
        anim_pop_gameMode1.SetInteger("PopGameMode1State", 3);
        this.gameObject.SetActive(false);
    }

}
