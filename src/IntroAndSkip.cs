/*
 * Steps through intro pages one at a time, moving on every timeout seconds or when
 * SkipCurrentWindow is called. Past the last page it finishes the intro camera, switches the intro
 * and opens the tutorial. The joystick is shown only if the tutor_ preference is 1.
 */
using UnityEngine;

public class IntroAndSkip : MonoBehaviour
{
	public GameObject[] objectsToSkip;
	public int currentPage;
	public PlayIntro playIntro;
	public GameController gameController;
	float timerCurrent;
	public float timeout = 4f;
	
	void Start ()
	{
		// With no pages, the intro is finished at once and this object turns off.
		if (objectsToSkip.Length == 0) {
			SkipCurrentWindow();
			gameObject.SetActive(false);
			return;
		}
		timerCurrent = timeout;
		GameController.Instance.HideJOY();
	}
	
	void Update ()
	{   
		if (timerCurrent > 0) {
			timerCurrent -= Time.deltaTime;
		} else {
			// After the last page, currentPage equals the page count and the component disables
			// itself.
			if (currentPage < objectsToSkip.Length){
				SkipCurrentWindow();
			} else {
				enabled = false;
			}
		}
	}

	public void SetStart() {
		timerCurrent = timeout;
		if(objectsToSkip.Length > 0)
		{
			objectsToSkip[0].SetActive(true);
		}else {
			SkipCurrentWindow();
		}
	}
	
	public void SkipCurrentWindow()
	{
			// On the last page, for example page 2 of 3, the intro finishes; otherwise the next
			// page is shown and the timer restarts.
			if (currentPage >= objectsToSkip.Length-1) {
				if (PlayerPrefs.GetInt("tutor_", 0) == 1) {
					GameController.Instance.ShowJOY();
				}
				playIntro.FinishCamera();
				gameController.SwitchIntro(true);
				gameController.OpenTutor();
				currentPage++;
			} else {
				objectsToSkip[currentPage].SetActive(false);
				objectsToSkip[currentPage+1].SetActive(true);
				currentPage++;
				timerCurrent = timeout;
			}
	}
}
