using UnityEngine;

/// <summary>
/// OnEnter runs once on activation, Excute runs every frame until it returns true, then OnExit
/// runs.
/// </summary>
public abstract class TutorialState : MonoBehaviour {

	public string instruction;

	public abstract void OnEnter();
	public abstract  bool Excute(); //return  True：this state is finished
	public abstract bool OnExit();    // return true: back to preState, else goto next state index ++
   

}
