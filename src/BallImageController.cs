/*
 * Keeps one row of BallImage slots showing the balls a player still has to pocket. InitBallImage
 * fills the first seven slots with balls 1 to 7 or 9 to 15. HidePocketBalls then removes each
 * pocketed number by shifting the later numbers one slot left and switching off the last lit slot,
 * so the lit slots stay packed from the front. CheckLeft finds the last lit slot through curState,
 * and IndexOf looks for a number among slots whose GameObject is active. When no slot is lit, slot
 * 0 shows ball 8.
 */
using UnityEngine;

public class BallImageController : MonoBehaviour
{
    public BallImage[] balls;

    void Start()
    {

    }

    void ShowEightBallIfNoneOn()
    {
        if (CheckLeft() == -1)
        {
            SetBall(0, 8);
        }
    }

    /// <summary>
    /// Tints only the slots whose GameObject is active; SetWhite does the same with white.
    /// </summary>
    public void SetGrey()
    {
        foreach (BallImage ball in balls)
        {
            if (ball.gameObject.activeSelf)
            {
                ball.SetColor(Color.grey);
            }
        }
    }

    public void SetWhite()
    {
        foreach (BallImage ball in balls)
        {
            if (ball.gameObject.activeSelf)
            {
                ball.SetColor(Color.white);
            }
        }
    }

    public void InitBallImage(bool isDotBall, int[] pocketedBalls)
    {
        Debug.Log("InitBallImage");
        SetWhite();

        foreach (BallImage ball in balls)
        {
            ShowEightBallIfNoneOn();
        }
        // Needs at least seven slots: slot i gets ball i + 1 for the dot group or ball i + 9 for
        // the line group.
        if (isDotBall)
        {
            for (int i = 0; i < 7; i++)
            {
                SetBall(i, i + 1);
            }
        }
        else
        {
            for (int i = 0; i < 7; i++)
            {
                SetBall(i, i + 9);
            }
        }
        if (pocketedBalls.Length > 0)
        {
            HidePocketBalls(pocketedBalls);
        }

    }

    public void HidePocketBalls(int[] pocketedBalls)
    {
        for (int i = 0; i < pocketedBalls.Length; i++)
        {
            int index = IndexOf(pocketedBalls[i]);
            if (index != -1)
            {
                // A pocketed number 0 is passed over even if a slot matches it.
                if (pocketedBalls[i] != 0)
                {
                    // Example: slots show 1 to 7, so end is 6; pocketing 3 gives index 2, slots 2
                    // to 5 take 4, 5, 6 and 7, and slot 6 is switched off, leaving 1, 2, 4, 5, 6,
                    // 7.
                    int end = CheckLeft();
                    for (int j = index; j <= end; j++)
                    {
                        if (j + 1 <= end)
                        {
                            balls[j].ChangeNum(balls[j + 1].num);
                        }
                        else
                        {
                            balls[j].curState = BallImage.STATE.off;
                            balls[j].HideAllBall();
                        }
                    }
                }
            }
        }
        // Once every slot is off, slot 0 is lit again with ball 8.
        if (CheckLeft() == -1)
        {
            balls[0].ShowBallImage(8);
        }
    }

    public void HideAllImages()
    {
        foreach (BallImage ball in balls)
        {
            ball.HideAllBall();
        }
    }

    void SetBall(int index, int ballNum)
    {
        balls[index].ShowBallImage(ballNum);
    }

    /// <summary>
    /// Returns the first matching slot or -1; a slot switched off above keeps its GameObject active
    /// and its num.
    /// </summary>
    int IndexOf(int ballNum)
    {
        for (int i = 0; i < balls.Length; i++)
        {
            if (balls[i].gameObject.activeSelf)
            {
                if (balls[i].num == ballNum)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Scans from the end, so the result is the highest index whose curState is on, or -1 when none
    /// is.
    /// </summary>
    int CheckLeft()
    {
        for (int i = balls.Length - 1; i >= 0; i--)
        {
            if (balls[i].curState == BallImage.STATE.on)
            {
                return i;
            }
        }
        return -1;
    }

}
