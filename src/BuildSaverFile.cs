using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's builds: each is saved as a line "x;y;z;rx;ry;rz;sx;sy;sz;item ID" in builds.txt
/// and made again from its item's prefab on the next start.
/// </summary>
public class BuildSaverFile : MonoBehaviour
{
    private static BuildSaverFile _instance;
    List<KeyValuePair<string, Transform>> builds = new List<KeyValuePair<string, Transform>>();

    public static BuildSaverFile Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BuildSaverFile>();
            }
            return _instance;
        }
    }

    string path
    {
        get { return Path.Combine(Application.persistentDataPath, "builds.txt"); }
    }

    void Start()
    {
        if (!File.Exists(path))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            string[] p = line.Split(new[] { ';' }, 10);
            float[] f = p.Take(9).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            string type = p[9];
            GameObject go = Instantiate(ItemsSetup.Instance.GetPrefab(type), new Vector3(f[0], f[1], f[2]), Quaternion.Euler(f[3], f[4], f[5]));
            go.transform.localScale = new Vector3(f[6], f[7], f[8]);
            // As Creator.CreateObj makes it: the build gives back one of its item.
            TreeController tree = go.GetComponentInChildren<TreeController>();
            if (tree != null)
            {
                tree.loot = new List<Loot> { new Loot { itemObj = ItemsSetup.Instance.GetStats(type), minCount = 1, maxCount = 1 } };
            }
            AddBuild(type, go.transform);
        }
    }

    public void AddBuild(string type, Transform build)
    {
        builds.Add(new KeyValuePair<string, Transform>(type, build));
    }

    /// <summary>
    /// Writes the builds still standing, where they stand now.
    /// </summary>
    public void SaveAllBuilds()
    {
        File.WriteAllLines(path, builds.Where(b => b.Value != null).Select(b =>
            string.Join(";", new[] { b.Value.position, b.Value.eulerAngles, b.Value.localScale }
                .SelectMany(v => new[] { v.x, v.y, v.z })
                .Select(x => x.ToString(CultureInfo.InvariantCulture))) + ";" + b.Key));
    }

    public void ClearAllBuilds()
    {
        builds.Clear();
        File.Delete(path);
    }
}
