/*
 * Fills one mail row from a MailItem: a status icon, a sender label, the title, and the creation
 * time exactly as received.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件
/// date: 2016/9/6
/// </summary>
public class Pop_Mail_Item : MonoBehaviour
{
    public Image image_mailState;
    public Text text_mailSendName;
    public Text text_mailTite;
    public Text text_mailCreateTime;

    public MailItem mailItem;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMailItemInfo(MailItem _item)
    {
        mailItem = _item;

        string m_stateIcon = string.Empty;
        // Status 0 and status 1 each pick one of the two icons. Any other status leaves the sprite
        // name empty when it is passed to loadSprite.
        switch (mailItem.status)
        {
            //收取
            case 0:
                m_stateIcon = "mil_stateIcon0";
                break;
            //未收取
            case 1:
                m_stateIcon = "mil_stateIcon1";
                break;
        }
        image_mailState.overrideSprite = ToolFunc.loadSprite(m_stateIcon);

        // A senduid of "0" selects the first sender label from MAIL_INFO. Any other id selects the
        // second.
        if (mailItem.senduid.Equals("0"))
        {
            text_mailSendName.text = StaticText.MAIL_INFO[0];
        }
        else
        {
            text_mailSendName.text = StaticText.MAIL_INFO[1];
        }

        text_mailTite.text = mailItem.title;

        text_mailCreateTime.text = mailItem.createtime;
    }
}
