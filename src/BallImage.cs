/*
 * Shows one slot of a row of pool-ball images. Awake builds fifteen hidden child images, one per
 * ball number. The show and change methods then switch on the image that matches the slot's number
 * and record it in num and curState.
 */
using UnityEngine;

public class BallImage : MonoBehaviour
{
    public enum STATE
    {
        on, off
    }

    public STATE curState;
    public int num;

    public GameObject[] curSprite;

    void Awake()
    {
        // Index i holds the image for ball i + 1, so every caller must pass a ball number from 1
        // to 15.
        curSprite = new GameObject[15];
        for (int i = 0; i < curSprite.Length; i++)
        {
            GameObject _go = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/_Game/Image_Ball" + (i + 1)));
            _go.transform.SetParent(transform, false);
            _go.name = "Image_Ball" + (i + 1);
            _go.gameObject.SetActive(false);
            curSprite[i] = _go;
        }
    }

    void Start()
    {

    }

    public void SetColor(Color c)
    {
    }


    public void ShowBallImage(int num)
    {
        gameObject.SetActive(true);
        curState = STATE.on;
        this.num = num;
        // Images lit earlier stay active here; only ChangeNum clears them first.
        curSprite[num - 1].SetActive(true);
    }

    public void ChangeNum(int num)
    {
        this.num = num;
        HideAllBall();
        curSprite[num - 1].SetActive(true);
    }

    public void HideAllBall()
    {
        for (int i = 0; i < curSprite.Length; i++)
        {
            curSprite[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides the whole slot but leaves curState and num as they were.
    /// </summary>
    public void HideImage()
    {
        gameObject.SetActive(false);
    }
}
