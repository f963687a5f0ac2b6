/*
 * Fills a detail popup with one achievement's icon, name and content, then asks MainMenuMain to
 * show it. The close button sets animator state 1, and PopAchievementInfoCloseEvent asks
 * MainMenuMain to hide it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//===============================================================================
//授勋信息
//===============================================================================

public class Panel_Pop_AchievementInfo : MonoBehaviour {

    //授勋图片
    public Image image_icon;
    //授勋名字文本框
    public Text text_name;
    //授勋信息文本框
    public Text text_info;
    //动画控件
    private Animator anim_pop_achievementInfo;


	void Awake () {
        anim_pop_achievementInfo = transform.GetComponent<Animator>();
        anim_pop_achievementInfo.SetInteger("PopAchievementInfoState", 0);
	}
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void PopAchievementInfoOpen(NewOneAchievementsData _data) {
        // Prefixing string.Empty turns a null image name into an empty string before the sprite
        // lookup.
        string _path = string.Empty + _data.image;
        image_icon.overrideSprite = ToolFunc.loadSprite(_path);
        text_name.text = _data.name;
        text_info.text = _data.content;
        MainMenuMain.instance.PopAchievementInfoOpen(true);
    }

    //点击关闭按钮
    public void PopAchievementInfoCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        // The popup stays shown until PopAchievementInfoCloseEvent runs.
        anim_pop_achievementInfo.SetInteger("PopAchievementInfoState", 1);
    }

    //关闭授勋信息界面
    public void PopAchievementInfoCloseEvent()
    {
        MainMenuMain.instance.PopAchievementInfoOpen(false);
    }
}
