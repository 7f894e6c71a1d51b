/*
 * Component with an empty Awake, so attaching it has no effect.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{
    private void Awake()
    {

    }
}
