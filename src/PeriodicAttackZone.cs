/*
 * Damages the player while inside the trigger: the first hit lands half a period after entry, then
 * one every period, until exit.
 */
using UnityEngine;

public class PeriodicAttackZone : MonoBehaviour
{
    private float attackTime = 0;
    public float damage = 2;
    public float period = .5f;

    void Update()
    {
        if (attackTime > 0)
        {
            // With the default 0.5 period, hits land at 0.25 s, 0.75 s and so on.
            attackTime -= Time.deltaTime;
            if (attackTime < 0)
            {
                GameController.Instance.playerData.ChangeHealth(-damage, true, true, "area");
                attackTime = period;
            }
        }
    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            attackTime = period / 2f;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Player")
        {
            attackTime = -1;
        }
    }
}
