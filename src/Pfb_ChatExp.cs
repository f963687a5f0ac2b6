/*
 * Loads an emoticon prefab from Resources and parents it here, keeping its local layout. _type
 * picks the folder and _index the numbered prefab; for example, type 0 with index 4 loads
 * "Prefabs/biaoqing_putong/Button (4)".
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_ChatExp : MonoBehaviour 
{
	public GameObject go_exp;

	void Start () 
	{
	    
	}

	void Update () 
	{
	
	}

	public void InitData(int _type, int _index)
	{
		string path = string.Empty;
		switch (_type)
		{
		    case 0:
			    path = "Prefabs/biaoqing_putong/Button (" + _index + ")";
			    break;
		    case 1:
			    path = "Prefabs/biaoqing_zungui/biaoqing_zungui_ (" + _index + ")";
			    break;
		}

		GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>(path));
		
		go.transform.SetParent(this.transform, false);
		
		this.go_exp = go;


	}
}
