/*
 * Shows one hero's details in a pop-up. initData instantiates the hero prefab from Resources by
 * index, parents it under add_heroSprite and shifts it 200 units right. It then sets the name
 * image and the name and info texts from StaticText arrays, using the same index. Closing sets the
 * animator state to 1, and PopHeroShowCloseEvent tells the main menu and destroys the spawned
 * hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_HeroShow : MonoBehaviour
{

    private Animator anim_pop_heroShow;

    public GameObject add_heroSprite;
    public Image img_heroInfo;
    public Text text_name;
    public Image image_name;
    public Text text_info;

    private GameObject _pfb_hero;
    // Use this for initialization
    void Awake()
    {
        anim_pop_heroShow = transform.GetComponent<Animator>();
        anim_pop_heroShow.SetInteger("HeroShowState", 0);
    }
    void Start()
    {

    }
    void Update()
    {

    }

    public void initData(int _heroIndex)
    {
        Debug.Log("_heroIndex : " + _heroIndex);
        // The path is built from the index, e.g. 3 gives "Prefabs/_Show/cr3". Each call overwrites
        // _pfb_hero, so the close event must run between calls for the earlier hero to be
        // destroyed.
        _pfb_hero = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/_Show/cr" + _heroIndex));
        _pfb_hero.transform.SetParent(add_heroSprite.transform, false);
        _pfb_hero.SetActive(true);
        RectTransform rt = _pfb_hero.transform.GetComponent<RectTransform>();
        // SetParent with false keeps local values, so the 200-unit shift is applied on top of the
        // prefab's own anchored position.
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + 200, rt.anchoredPosition.y);
        string imgName = "shop_hero_name" + _heroIndex;
        image_name.overrideSprite = ToolFunc.loadSprite(imgName);
        image_name.SetNativeSize();
        // Heroes other than 1, 4 and 5 get MeshRenderer sorting order 2. Those three keep the
        // prefab's order and need no MeshRenderer here.
        if (_heroIndex != 1 && _heroIndex != 4 && _heroIndex != 5)
        {
            _pfb_hero.transform.GetComponent<MeshRenderer>().sortingOrder = 2;
        }

        text_name.text = StaticText.heroName[_heroIndex];
        text_info.text = StaticText.heroInfo[_heroIndex];
    }

    public void PopHeroShowCloseButtonClick()
    {
        anim_pop_heroShow.SetInteger("HeroShowState", 1);
    }
    public void PopHeroShowCloseEvent()
    {
        MainMenuMain.instance.PopHeroShowOpen(false);
        _pfb_hero.SetActive(false);
        Destroy(_pfb_hero);
    }
}
