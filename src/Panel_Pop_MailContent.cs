/*
 * Shows one mail's title, body and attachments. InitMailContent stores the mail and removes old
 * attachment rows. If the attachment is unclaimed (drawisget 0 and itemDraw present), it shows the
 * Get button and builds one row per reward; otherwise it shows Delete. It then asks the main menu
 * to open the panel. A successful claim closes the panel and shows the reward dialog, whose OK
 * adds the stored gold and diamonds to the main menu money. The close event refreshes the mail
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_MailContent : MonoBehaviour {

    private const int ITEM_Y = 0;
    private const int ITEM_HIGHT = 100;

    public Text text_mailTitle;
    public Text text_mailContent;
    public Button button_get;
    public Button button_delete;
    private Animator anim_pop_mailContent;
    
    public MailItem mailItem;

    public Transform add_mailItem_item;
    public GameObject pfb_mailItem_item;

    private Pfb_GetItem[] go_mailItem_item;
    private GetItemData[] getItemData;
    private int addCoin;
    private int addDiamond;

    // Use this for initialization
    void Awake() {
        anim_pop_mailContent = transform.GetComponent<Animator>();
        anim_pop_mailContent.SetInteger("PopMailContentState", 0);
    }
    void Start() {

    }
    void Update() {

    }
    public void InitMailContent(MailItem _data)
    {
        mailItem = _data;
        text_mailTitle.text = mailItem.title;
        // Turns literal backslash-n pairs in the mail text into real line breaks.
        text_mailContent.text = mailItem.content.Replace("\\n", "\n");
        button_get.gameObject.SetActive(false);
        button_delete.gameObject.SetActive(false);
        // Clearing first nulls go_mail_item_item; without this, InitMailGetItemData's null check
        // would skip building rows for the new mail.
        UpdateMailGetItem();
        if (_data.drawisget == 0 && _data.itemDraw != null)
        {
            button_get.gameObject.SetActive(true);
            // getItemData, addCoin and addDiamond are kept from the last mail with an unclaimed
            // attachment. The claim reply and the OK handler read them later.
            getItemData = ToolFunc.getItemData(_data.itemDraw.gold, _data.itemDraw.diamond, _data.itemDraw.items);
            addCoin = _data.itemDraw.gold;
            addDiamond = _data.itemDraw.diamond;
            InitMailGetItemData(getItemData);
        }
        else
        {
            button_delete.gameObject.SetActive(true);
        }
        
        MainMenuMain.instance.PopMailContentOpen(true);
    }
    public void UpdateMailGetItem()
    {
        Debug.Log("UpdateMailGetItem");
        for (int i = 0; i < add_mailItem_item.transform.childCount; i++)
        {
            GameObject go = add_mailItem_item.transform.GetChild(i).gameObject;
            Destroy(go);

        }
        go_mailItem_item = null;
    }

    private void InitMailGetItemData(GetItemData[] _data)
    {
        int _length = _data.Length;
        if (go_mailItem_item == null)
        {
            go_mailItem_item = new Pfb_GetItem[_length];
            RectTransform rt = add_mailItem_item.transform.GetComponent<RectTransform>();
            float rtx = rt.sizeDelta.x;
            // Each reward row is 100 units with no margin, e.g. 3 rewards give 300.
            float rty = (float)(ITEM_Y + (ITEM_HIGHT ) * _data.Length);
            rt.sizeDelta = new Vector2(rtx, rty);
            for (int i = 0; i < go_mailItem_item.Length; i++)
            {
                GameObject _pfb = (GameObject)Instantiate(pfb_mailItem_item);
                go_mailItem_item[i] = _pfb.GetComponent<Pfb_GetItem>();
                ToolFunc.AddChild(_pfb.transform, add_mailItem_item);
                _pfb.name = "Pfb_MailItem_Item" + i;
                go_mailItem_item[i].updateItem(_data[i]);
            }
        }
    }

   

    public void DeleteMailButtonClick()
    {
        long[] mids = new long[1];
        mids[0] = mailItem.mid;
        // Only the shown mail's id is sent; on success the panel closes, and its close event
        // reloads the list.
        Messager.Instance.DeleteMail(mids, OnDeleteMailComplete);
    }
    private void OnDeleteMailComplete(Header header, string s)
    {
        // The reply is parsed before the code check; success only closes the panel.
        DeleteMailResp resp = JsonParser.ToObject<DeleteMailResp>(s);
        if (header.code == Header.SUCCEED)
        {
            PopMailContentCloseButtonClick();
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    public void GetItemButtonClick()
    {
        long[] mids = new long[1];
        mids[0] = mailItem.mid;
        Messager.Instance.GetMailItem(mids, OnGetMailItemComplete);
    }

    private void OnGetMailItemComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            GetMailItemResp resp = JsonParser.ToObject<GetMailItemResp>(s);
            PopMailContentCloseButtonClick();
            // The panel starts closing before the reward dialog appears. The dialog calls
            // OnOKButtonClick when confirmed.
            GetItemManager.instance.ShowGetItem(getItemData, OnOKButtonClick);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
    private void OnOKButtonClick()
    {
        // The money change uses the amounts stored when the mail was opened, not values from the
        // claim reply.
        MainMenuMain.instance.UpdateMainMenuMoney(addCoin, addDiamond);

    }
    public void PopMailContentCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        anim_pop_mailContent.SetInteger("PopMailContentState", 1);
    }
    public void PopMailContentCloseEvent()
    {
        // Refreshing the list here makes a deleted or claimed mail show its new state once the
        // content panel is gone.
        MainMenuMain.instance.panel_pop_mail.UpdatePopMailData();
        MainMenuMain.instance.PopMailContentOpen(false);
    }
}
