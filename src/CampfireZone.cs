/*
 * Flags playerData.nearFire while the player is inside this trigger and clears it on exit.
 * radiationResistance is not read here.
 */
using UnityEngine;

public class CampfireZone : MonoBehaviour
{
    public float radiationResistance = 10;


    private void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            GameController.Instance.playerData.nearFire = true;
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Player")
        {
            GameController.Instance.playerData.nearFire = false;
        }
    }
}
