using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps count bots of prefab alive as its children. A bot counts while it is in allBots:
/// BotController takes itself out when it dies or leaves, and a replacement is spawned.
/// </summary>
public class BotSpawnPoint : MonoBehaviour
{
    public static List<GameObject> allBots = new List<GameObject>();
    public GameObject prefab;
    public int count = 1;
    List<GameObject> bots = new List<GameObject>();

    void Update()
    {
        if (bots.FindAll(allBots.Contains).Count < count)
        {
            GameObject bot = Instantiate(prefab, transform.position, transform.rotation);
            bot.transform.SetParent(transform);
            bots.Add(bot);
            allBots.Add(bot);
        }
    }

    public void RemoveBot(GameObject go)
    {
        bots.Remove(go);
        allBots.Remove(go);
    }
}
