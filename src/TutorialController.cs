/*
 * Runs a tutorial as a list of TutorialState objects. StartTutorial activates the first one, and
 * each Update calls its Excute until it reports completion. OnExit then decides whether to step
 * back or forward, and the new state's instruction is shown in the label. Disabling the component
 * exits and hides whichever state is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {

	public List<TutorialState> states;
	public UILabel lbl_instruction;

	private TutorialState curState;
	private int curStateIndex;

	void Awake() {
	}

    void OnDisable()
    {
		// Clears the instruction even when no state is active.
		lbl_instruction.text = string.Empty;
		if(curState != null)
		{
			curState.OnExit();
			curState.gameObject.SetActive(false);
			curState = null;
		}
	}

	// Update is called once per frame
	void Update () {

		if(curState !=  null)
		{
			bool completeState = curState.Excute();

			// This branch handles only a completed state that is not the last one; the last is
			// handled below.
			if(completeState && curStateIndex != states.Count - 1)
			{
				bool Reverse = curState.OnExit();
				curState.gameObject.SetActive(false);
    
				// The Reverse flag returned by OnExit picks the direction: true goes back one
				// state and false goes forward one.
				curStateIndex = Reverse ? curStateIndex - 1 : curStateIndex + 1;
                if (curStateIndex != states.Count)
                {
                    curState = states[curStateIndex];
					curState.gameObject.SetActive(true);
					lbl_instruction.text = curState.instruction;
					curState.OnEnter();
				}else
				{
					enabled = false;
				}
			}else if(completeState && curStateIndex == states.Count - 1)
			{
				// Finishing the last state ends the tutorial: its OnExit result is ignored, and
				// once curState is null, Update does nothing.
				curState.OnExit();
				curState.gameObject.SetActive(false);
				curState = null;
			}
		}
	}

    public void StartTutorial()
    {
		// Needs at least one entry in states; each call restarts from index 0.
		curStateIndex = 0;
		curState = states [curStateIndex];
		curState.gameObject.SetActive(true);
		lbl_instruction.text = curState.instruction;
		curState.OnEnter();

    }
}
