/*
 * Lists mail in a vertical scrolling pop-up. PopMailClick requests a mail sync, and a successful
 * reply builds rows while go_mail_item is null. Clicking a row dims it, fills the mail content
 * panel with that mail and sends a read request. UpdatePopMailData destroys the rows, nulls the
 * array and asks again. Delete-all calls it after success, and the content panel calls it when it
 * closes. The close event refreshes the main menu's red point before the panel is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Mail : MonoBehaviour {

    private const int ITEM_Y = 6;
    private const int ITEM_HIGHT = 71;

    private Animator anim_pop_mail;

    public ScrollRect scrollRect_panel;
    public Transform add_mail_item;
    public GameObject pfb_mail_item;

    private Pop_Mail_Item[] go_mail_item;
    private string[] s_mail_title;
    // Use this for initialization
    void Awake() {
        anim_pop_mail = transform.GetComponent<Animator>();
        anim_pop_mail.SetInteger("PopMailState", 0);
    }
    void Start() {

    }
    void Update() {

    }

    public void PopMailClick()
    {
        Messager.Instance.SyncMail(OnSyncMailComplete);
    }
    private void OnSyncMailComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            SyncMailResp resp = JsonParser.ToObject<SyncMailResp>(s);
            // The rows are built from resp.data.maillist; a non-success code only shows the
            // server's description as a warning.
            initMailData(resp.data);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    public void initMailData(SyncMailRespData _data)
    {
        int _length = _data.maillist.Length;
        Debug.Log("i_mail_item : " + _length);
        // While rows exist, a reply only reassigns the static scroll rect and shows no new mail.
        // UpdatePopMailData clears the array first to force a rebuild.
        if (go_mail_item == null)
        {
            go_mail_item = new Pop_Mail_Item[_length];
            RectTransform rt = add_mail_item.transform.GetComponent<RectTransform>();
            float rtx = rt.sizeDelta.x;
            // Height is 6 plus 77 per mail, e.g. 5 mails give 6 + 77 * 5 = 391.
            float rty = (float)(ITEM_Y + (ITEM_HIGHT + ITEM_Y) * _length );
            rt.sizeDelta = new Vector2(rtx, rty);
            for (int i = 0; i < go_mail_item.Length; i++)
            {
                GameObject _pfb = (GameObject)Instantiate(pfb_mail_item);
                go_mail_item[i] = _pfb.GetComponent<Pop_Mail_Item>();
                go_mail_item[i].SetMailItemInfo(_data.maillist[i]);
                ToolFunc.AddChild(_pfb.transform, add_mail_item);
                _pfb.name = "Pop_Mail_Item" + i;
                ToolFunc.setScrollRectItem(_pfb, scrollRect_panel, i, PopMailItemClick);
            }
        }
        else
        {
            ToolFunc.staticSR = scrollRect_panel;
        }
        

    }

    private void PopMailItemClick(int _index)
    {
        if (ToolFunc.canClick)
        {
            for (int i = 0; i < go_mail_item.Length; i++)
            {
                CanvasGroup cg = go_mail_item[i].GetComponent<CanvasGroup>();
                cg.alpha = 1;
            }
            CanvasGroup curCg = go_mail_item[_index].GetComponent<CanvasGroup>();
            curCg.alpha = 0.5f;
            // The content panel is filled and opened before the read request returns, so it shows
            // even if the read fails.
            MainMenuMain.instance.panel_pop_mailContent.InitMailContent(go_mail_item[_index].mailItem);
            Messager.Instance.ReadMail(go_mail_item[_index].mailItem.mid, OnReadMailComplete);
        }
    }
    private void OnReadMailComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            ReadMailResp resp = JsonParser.ToObject<ReadMailResp>(s);

            // A successful read is only logged; the row itself is not changed here.
            Debug.Log("OnReadMailComplete : " + resp.data);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    public void UpdatePopMailData()
    {
        for (int i = 0; i < add_mail_item.transform.childCount; i++)
        {
            GameObject go = add_mail_item.transform.GetChild(i).gameObject;
            Destroy(go);

        }
        // Nulling the array makes the next sync reply rebuild the list, and it makes
        // OnClickDeleteAll return early until then.
        go_mail_item = null;

        PopMailClick();
    }
    public void OnClickDeleteAll()
    {
        // Nothing is listed while a refresh waits for its reply.
        if (go_mail_item == null)
        {
            return;
        }
        // One id per listed row, in row order; an empty list sends an empty array.
        long[] mids = new long[go_mail_item.Length];
        for (long i = 0; i < mids.Length; i++)
        {
            mids[i] = go_mail_item[i].GetComponent<Pop_Mail_Item>().mailItem.mid;
        }

        Messager.Instance.DeleteMail(mids, OnDeleteAllMailComplete);
    }

    private void OnDeleteAllMailComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            DeleteMailResp resp = JsonParser.ToObject<DeleteMailResp>(s);
            // After deletion the list is fetched again, so the panel reflects what the server
            // still holds.
            UpdatePopMailData();
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    public void OnClickGetAll()
    {

    }

    public void PopMailCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_mail.SetInteger("PopMailState", 1);
    }
    public void PopMailCloseEvent()
    {
        // The red point is updated before the mail panel closes.
        MainMenuMain.instance.UpdateRedPoint();
        MainMenuMain.instance.PopMailOpen(false);
    }

}
