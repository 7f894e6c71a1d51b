/*
 * OnClick gives the button at the given index the active sprite and every other button the
 * inactive one, so an index out of range leaves all of them inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButtonSwicth : MonoBehaviour
{
	public Image[] buttons_Image;

	public Sprite ActiveImage;
	public Sprite InActiveImage;

	public void OnClick(int active)
	{
		for (int i=0;i<buttons_Image.Length; i++) {
			if (active == i) {
				buttons_Image [i].sprite = ActiveImage;
			} else {
				buttons_Image [i].sprite = InActiveImage;
			}
		}
	}
}
