using UnityEngine;

/// <summary>
/// On the intro camera; the intro's end turns it off so the player's camera shows.
/// </summary>
public class PlayIntro : MonoBehaviour
{
    public void FinishCamera()
    {
        gameObject.SetActive(false);
    }
}
