using UnityEngine;
using DG.Tweening;

public class Panel_Pop_NetDisconnection : MonoBehaviour
{
	public Panel_Pop_NetDisconnection ()
	{
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Closes the socket before showing the loading panel, so reconnection starts from a closed
	/// connection.
	/// </summary>
	public void OnClick(){
        UnitySocket.Instance.Closed();
        LoadingManager.instance.ShowPanelLoading(0);
        gameObject.SetActive(false);
	}
}
