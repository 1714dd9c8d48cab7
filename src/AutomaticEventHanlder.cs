using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This Script is used to automatically press first level button before loading jump scene
/// </summary>
public class AutomaticEventHanlder : MonoBehaviour {

	/// <summary>
	/// Unity function caled at the beginning.
	/// It is used to find first level button and trigger pressing event
	/// </summary>
	void Start () {



		// The index picks which level button gets pressed, so the level chosen earlier is shown
		// again when this scene starts. An index outside 0 to 5 presses nothing.
		if (GameVariables.CurrentLevelIndex ==0) {

			GameObject levelButton = GameObject.Find ("YellowButton");
			// A submit event makes the button run its OnClick handlers as if the player had chosen
			// it.
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}

		if (GameVariables.CurrentLevelIndex ==1) {

			GameObject levelButton = GameObject.Find ("GreenButton");
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}

		if (GameVariables.CurrentLevelIndex ==2) {

			GameObject levelButton = GameObject.Find ("BrownButton");
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}

		if (GameVariables.CurrentLevelIndex ==3) {

			GameObject levelButton = GameObject.Find ("BlueButton");
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}

		if (GameVariables.CurrentLevelIndex ==4) {

			GameObject levelButton = GameObject.Find ("PinkButton");
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}

		if (GameVariables.CurrentLevelIndex ==5) {

			GameObject levelButton = GameObject.Find ("BlackButton");
			ExecuteEvents.Execute(levelButton, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
		}
	}
}
