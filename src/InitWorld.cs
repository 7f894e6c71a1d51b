/*
 * Instantiates each assigned prefab once when the object awakes.
 */
using System;
using UnityEngine;

public class InitWorld : MonoBehaviour
{
    public UnityEngine.Object[] prefabs;


    void Awake() {
        foreach(var o in prefabs) {
            Instantiate(o);
        }
    }
}
