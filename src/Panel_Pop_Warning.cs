/*
 * Shows a warning text with one of three on-animations chosen by type, and destroys the popup when
 * its close event runs.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
public class Panel_Pop_Warning : MonoBehaviour
{

	public UnityEngine.UI.Text text_warning;
	public Animator anim_pop_warning;

	void Awake ()
	{
		anim_pop_warning = transform.GetComponent<Animator> ();
		anim_pop_warning.Play ("PopWarningNew");
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowWarning (int type, string _warning)
	{
		text_warning.text = _warning;
		// Types other than 0, 1 and 2 set the text but start no animation.
		switch (type) {
		case WarningManager.WARNING_TYPE_0:
			anim_pop_warning.Play ("PopWarning0_On");
			break;
		case WarningManager.WARNING_TYPE_1:
			anim_pop_warning.Play ("PopWarning1_On");
			break;
		case 2:
			anim_pop_warning.Play ("PopWarning2_On");
			break;
		}
	}


	public void WarningCloseEvent ()
	{
		gameObject.SetActive (false);
		// The object is destroyed, not just hidden, so each warning needs a new instance.
		Destroy (gameObject);

	}


}
