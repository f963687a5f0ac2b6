/*
 * Component that shows itself by playing its tweener forward and hides by deactivating its
 * GameObject.
 */
using UnityEngine;

public class Pocket : MonoBehaviour
{
    public int num;
    public UITweener tweener;
    public UIButton btn_choose;
    public void Show() {
        tweener.PlayForward();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void Reset() {

    }
}
