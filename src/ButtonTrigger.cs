using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a tap button while objects on the masked layers stand in this trigger, and hides it when
/// the last one leaves.
/// </summary>
public class ButtonTrigger : MonoBehaviour
{
	public LayerMask mask;
	public EventTrigger button;

	public UnityEvent enterTriggerEvent;
	public UnityEvent exitTriggerEvent;
	public UnityEvent tapEvent;
	public string orYouCanFindByName = string.Empty;
	
	public bool playerInTrigger;
	/// <summary>
	/// Counts overlapping masked colliders so the button only hides when every one of them has
	/// left.
	/// </summary>
	public int inTriggers;

	//Store the action for removing later
	UnityAction<BaseEventData> onTapAction;
	
	private void Start()
	{
		if (button == null) {
			// Lookup by name runs under the game GUI root and only when no button was assigned in
			// the inspector.
			if (orYouCanFindByName.Length > 0) {
				Transform tr = GameController.Instance.ScreenGameGUI.transform;
				button = GameController.FindTransform(tr, orYouCanFindByName).gameObject.GetComponent<EventTrigger>();
			} else {
				Debug.LogError("type button name " + orYouCanFindByName);
			}
		}
	}
	
	//Stop listening and reset the flag so they can be added again
	void OnDisable()
	{
		HideButton();
		inTriggers = 0;
		playerInTrigger = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		// True only when the collider's layer bit is already set in the mask.
		if (mask.value == (mask.value | 1 << col.gameObject.layer)) {
			print("enter " + col.name);
			if (!playerInTrigger) {
				inTriggers = 1;
				// The button is only shown when tap handlers are wired up in the inspector.
				if (tapEvent.GetPersistentEventCount() > 0) {
					ShowButton();
				}
				playerInTrigger = true;
			} else {
				inTriggers++;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (mask.value == (mask.value | 1 << col.gameObject.layer)) {
			print("exit " + col.name);
			inTriggers--;
			if (inTriggers == 0) {
				if (tapEvent.GetPersistentEventCount() > 0) {
					HideButton();
				}
				playerInTrigger = false;
			}
		}
	}
	
	//Show the button and listen for clicks if the player is in the trigger zone
	public void ShowButton()
	{
		if (button) {
			//Store the variable as an action
			onTapAction = (data) => {
				tapEvent.Invoke();
			};
			enterTriggerEvent.Invoke();
			button.gameObject.SetActive(true);
			// The listener goes on the first entry of the trigger list, so the button needs at
			// least one entry.
			button.triggers[0].callback.AddListener(onTapAction);
		}
	}
	
	//Stop listening and hide the button if it's there
	public void HideButton()
	{
		if (button) {
			exitTriggerEvent.Invoke();
			button.gameObject.SetActive(false);
			// Removal only happens while the player is inside, since that is the only time a
			// listener was added.
			if (playerInTrigger) {
				button.triggers[0].callback.RemoveListener(onTapAction);
			}
		}
	}
}
