/*
 * Displays two counts beside a versus image whose sprite depends on the current game mode, and can
 * reveal a coin panel that shows one coin value on both sides.
 */
using UnityEngine;

using UnityEngine.UI;

public class VSCount : MonoBehaviour
{
    public UnityEngine.UI.Image image_Vs;
    public Text text_left_count;
    public Text text_right_count;

    public GameObject go_gambling_ui;
    public Text text_gambling_left_coin;
    public Text text_gambling_right_coin;
    /// <summary>
    /// The coin panel stays hidden until UpdateGamblingUI turns it on.
    /// </summary>
    void Awake() {
        go_gambling_ui.gameObject.SetActive(false);
    }
    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Show(int p1, int p2) {
        string path = string.Empty;
        // Mode 1 selects g_top_vs1, and modes -1, 0, 2, 4 and 5 select g_top_vs0.
        switch (GameInfoManager.instance.gameMode) {
            case -1:
            case 0:
            case 2:
            case 4:
            case 5:
                path = "g_top_vs0";
                break;
            case 1:
                path = "g_top_vs1";
                break;
        }
        image_Vs.overrideSprite = ToolFunc.loadSprite(path);
        text_left_count.text = p1.ToString();
        text_right_count.text = p2.ToString();
    }

    public void UpdateGamblingUI(long _coin) {
        Debug.Log("UpdateGamblingUI " + _coin);
        go_gambling_ui.gameObject.SetActive(true);
        text_gambling_left_coin.text = _coin + string.Empty;
        text_gambling_right_coin.text = _coin + string.Empty;
    }
}
