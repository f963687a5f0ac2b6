/*
 * Scrolls a column of head images upward every frame and moves whichever image passes the top to
 * sit one image height below the image before it, until a final face is set and eased to rest.
 * Awake caches the image height and each image's start position. initData must then be called to
 * give every image a random face, restore those positions and enter ST_ROLL. setEndHeadImage
 * switches to ST_SLOW, freezes toEndIndex and loads the chosen face there; Update then keeps
 * rolling at the lower speed until that image reaches its resting height and the state becomes
 * ST_STOP.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]  
public class NameData {  
    public string[] name0;
    public string[] name1;
    public string[] name2;
    public string[] name3;
}

public class EnrollPlayerHead : MonoBehaviour 
{
    public const int ST_ROLL = 0;
    public const int ST_SLOW = 1;
    public const int ST_STOP = 2;
    public const int ST_OK = 3;

    public Image[] img_head;
    /// <summary>
    /// Start positions captured in Awake; initData puts them back so each roll begins from the same
    /// layout.
    /// </summary>
    private Vector2[] v2_headPos;
    /// <summary>
    /// Height of the first image, used as the spacing between all images.
    /// </summary>
    private float i_imageH;
    private int speed_roll = 6;
    /// <summary>
    /// Index of the image most recently moved to the bottom; once findPlayer is true it stops
    /// changing and becomes the image that shows the final face.
    /// </summary>
    private int toEndIndex;

    public bool findPlayer;

    public int enrollPlayerHeadState;

	// Use this for initialization
    void Awake()
    {
        i_imageH = img_head[0].transform.GetComponent<RectTransform>().sizeDelta.y;
        v2_headPos = new Vector2[img_head.Length];
        for (int i = 0; i < img_head.Length; ++i)
        {
            v2_headPos[i] = new Vector2(img_head[i].GetComponent<RectTransform>().localPosition.x, img_head[i].GetComponent<RectTransform>().localPosition.y);
        } 
    }

	void Start () 
    {
	}
	
    public void initData()
    {
        Debug.LogWarning("EnrollPlayerHead initData!!!");
        for (int i = 0; i < img_head.Length; ++i)
        {
            // The integer overload of Random.Range excludes its upper bound, so faces 0 to 34 can
            // be picked.
            int randomFace = Random.Range(0, 35);
            string temp = "player_head" + randomFace;
            img_head[i].overrideSprite = ToolFunc.loadSprite(temp);
            img_head[i].GetComponent<RectTransform>().localPosition = v2_headPos[i];            
        }
        
        speed_roll = 6;
        toEndIndex = 0;
        findPlayer = false;

        enrollPlayerHeadState = ST_ROLL;
    }

	// Update is called once per frame
	void Update () 
    {
        switch (enrollPlayerHeadState)
        {
            case ST_ROLL:
                rollImageHead();
                break;
            case ST_SLOW:
                // 图像播放动画
                rollImageHead();
                
                // 减速动画
                RectTransform rt = img_head[toEndIndex].transform.GetComponent<RectTransform>();
                float tempX = rt.anchoredPosition.x;
                float tempY = rt.anchoredPosition.y;
                
                // With height 100 the resting point is y = -50: the end image rides one height
                // below its predecessor, and once it rises to -50 or above it snaps there and
                // rolling stops.
                if (tempY >= -i_imageH/2)
                {
                    tempY = -i_imageH/2;
                    rt.anchoredPosition = new Vector2(tempX, tempY);
                    enrollPlayerHeadState = ST_STOP;
                }
                break;
            case ST_STOP:
                // 停止
                break;
            case ST_OK:
                break;
        }
	}

    private void rollImageHead()
    {
        // 头像
        for (int i = 0; i < img_head.Length; ++i)
        {
            RectTransform rt = img_head[i].transform.GetComponent<RectTransform>();
            float tempX = rt.anchoredPosition.x;
            float tempY = rt.anchoredPosition.y;
            tempY += speed_roll;
            // Example with height 100 and speed 6: an image at 46 moves to 52, crosses 50 and is
            // marked for moving; if several cross in one frame, the highest index wins.
            if (tempY >= i_imageH / 2 && !findPlayer)
            {
                toEndIndex = i;
            }
            rt.anchoredPosition = new Vector2(tempX, tempY);
        }

        // 最后出现的头像
        int lastIndex;
        // Wraps around so that image 0 is placed under the last image.
        if (toEndIndex == 0) lastIndex = img_head.Length - 1;
        else lastIndex = toEndIndex - 1;

        RectTransform tempRt = img_head[lastIndex].transform.GetComponent<RectTransform>();
        float temp_x = tempRt.anchoredPosition.x;
        float temp_y = tempRt.anchoredPosition.y - i_imageH;
        img_head[toEndIndex].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(temp_x, temp_y);
    }

    public void setEndHeadImage(string _face)
    {
        speed_roll = 2;
        findPlayer = true;
        string temp = "player_head" + _face;
        img_head[toEndIndex].overrideSprite = ToolFunc.loadSprite(temp);
        enrollPlayerHeadState = ST_SLOW;
    }
}
