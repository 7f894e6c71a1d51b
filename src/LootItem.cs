using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something the player can loot: money, XP and a list of items. While the component is enabled,
/// the player entering or leaving its trigger reports its collider to GameController.
/// </summary>
public class LootItem : MonoBehaviour
{
    public int money;
    public int xp;
    public bool addSkill;
    public Skills skill;
    public bool skillModified;
    public List<Loot> loot;

    void OnTriggerEnter(Collider other)
    {
        if (enabled && other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (enabled && other.CompareTag("Player"))
        {
            GameController.Instance.ProcessLoot(GetComponent<Collider>(), false);
        }
    }

    /// <summary>
    /// Removes entry i, so the entries after it move down; the last one taken removes the object.
    /// </summary>
    public void TakeItem(int i)
    {
        loot.RemoveAt(i);
        if (loot.Count == 0)
        {
            SelfDistruction();
        }
    }

    public void SelfDistruction()
    {
        Destroy(gameObject);
    }
}
