/*
 * Saves player progress to PlayerPrefs and restores it from there, apart from the fog-of-war mask,
 * which goes to a file through GameController. SaveAll writes a set of keys and LoadAll reads the
 * same keys back, falling back to defaults when a key is missing. LoadAll and SaveAll use the
 * controller references that Start caches from GameController.Instance and
 * SkillController.Instance, so Start must run first. While isSaving is true, Update autosaves
 * every saveEvery seconds, also saves builds, and shows a one-second progress bar. After
 * DeleteAll, Update waits 0.7 unscaled seconds, then runs the stored action and sets the time
 * scale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;
using System;

public class GameSaver : MonoBehaviour {

    GameController gm;
    PlayerData pd;
    WeaponController weaponController;
    ClothController clothController;
    SkillController skillController;

    /// <summary>
    /// Scaled seconds since the last autosave. It is reset to 0 each time Update saves.
    /// </summary>
    float timer = 0;
    public float saveEvery = 180;  //в секундах

    public bool isSaving = false;

    /// <summary>
    /// A value of -1 means no replay is pending. DeleteAll sets it to 0, and Update then adds
    /// unscaled time until it passes 0.7.
    /// </summary>
    float timeBeforeReplay = -1;
    UnityEngine.Events.UnityAction replayAction;

    public StatBar savingBar;

    /// <summary>
    /// Reads the keys SaveAll writes, so an empty PlayerPrefs gives a fresh state: level 1, 0 XP,
    /// 100 energy, full health, and full durability on every weapon and cloth.
    /// </summary>
    public void LoadAll() {
        print("LOAD ALL");
        pd.playerXP = PlayerPrefs.GetInt("playerXP", 0);
        pd.playerLVL = PlayerPrefs.GetInt("playerLVL", 1);
        // The int cast happens before the multiply by 15. Level 4 gives 4*2=8, so 120 XP. The
        // previous level 3 gives 3*1.732=5.196, which truncates to 5, so 75. At level 1 the
        // previous threshold is 0.
        pd.playerXPtogetLVL = (int) (pd.playerLVL * Mathf.Sqrt(pd.playerLVL)) * 15;
        pd.playerXPtogetLVLprev = (int) ((pd.playerLVL - 1) * Mathf.Sqrt(pd.playerLVL - 1)) * 15;
        pd.PlayerXPAdd(0);

        pd.scores = PlayerPrefs.GetInt("scores", 0);

        // With no saved time, the day starts at the DayNightSurvival object's offsetDayInGrad. The
        // GetFloat default of 1 is only reached when the key exists.
        var daytime = PlayerPrefs.HasKey("daytime")
            ? PlayerPrefs.GetFloat("daytime", 1)
            : GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().offsetDayInGrad;

        GameController.Instance.daynight.currentDay = PlayerPrefs.HasKey("Day")
            ? PlayerPrefs.GetInt("Day")
            : 1;

        GameController.Instance.daynight.stime = daytime;
        GameController.Instance.daynight.UpdateTime();

        // Capacity is restored before the item loop below, which loots every saved item back in.
        InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt("InventoryMaxSize", InventoryBackpack.Instance.maxSize);

        // Every item id known to ItemsSetup goes through LoadItem, including items whose saved
        // count is 0 or missing.
        foreach(string key in ItemsSetup.Instance.itemsDictionary.Keys) {
            LoadItem(key, true);
        }

        // Weapons are matched to saved values only by array index. A weapon without a saved value
        // gets its durabilityMax and is not enchanted.
        for (int i = 0; i < weaponController.weapons.Length; i++) {
            weaponController.weapons[i].durability = PlayerPrefs.GetFloat("WeaponDurability" + i, weaponController.weapons[i].durabilityMax);
            weaponController.weapons[i].isEnchanted = PlayerPrefs.GetInt("WeaponEnchanted" + i, 0) == 1;
        }
        int clothIndex = 0;
        // Clothes are matched by their position in the clothes.Values enumeration, the same
        // counter SaveAll uses. A change in that order moves saved durability to another cloth.
        foreach(Cloth v in clothController.clothes.Values) {
            v.Durability = PlayerPrefs.GetFloat("ClothDurability" + clothIndex, v.Stats.DurabilityMax);
            clothIndex++;
        }

        foreach (var s in skillController.skills) {
            // Keys are built from skillType, for example "skill" + type + "Level". Missing keys
            // load as 0.
            s.level = PlayerPrefs.GetInt("skill" + s.skillType + "Level");
            s.steps = PlayerPrefs.GetInt("skill" + s.skillType + "Step");
        }

        skillController.availibleSkills = PlayerPrefs.GetInt("AvailibleSkills", 0);
        skillController.healthCounter = PlayerPrefs.GetFloat("skillHealthCounter", 0);
        skillController.energyCounter = PlayerPrefs.GetFloat("skillEnergyCounter", 0);
        skillController.starveCounter = PlayerPrefs.GetFloat("skillStarveCounter", 0);


        var mission = GameController.Instance.missionController;

        mission.currentMission = PlayerPrefs.GetInt("CurrentMission");

        // doneSubmissions goes up once for each sub-mission whose saved doneChecks equals
        // needChecks. It is added to here and is not reset first.
        for (int i = 0; i < mission.missions.Count; i++) {
            var m = mission.missions[i];
            for(int j = 0; j < m.subMissions.Count; j++) {
                m.subMissions[j].doneChecks = PlayerPrefs.GetInt("Mission" + i + "_sm" + j);
                if(m.subMissions[j].doneChecks == m.subMissions[j].needChecks) {
                    m.doneSubmissions++;
                }
            }
        }

        // Takes healthCurrent before the saved health is applied further down.
        pd.lastHealth = pd.healthCurrent;
        pd.maxEnergyCurrent = PlayerPrefs.GetInt("MaxEnergy", 100);
        pd.energyCurrent = PlayerPrefs.GetInt("Energy", 100);
        pd.fulnessCurrent = PlayerPrefs.GetInt("Fullnes", 100);

        pd.warm2Current = PlayerPrefs.GetInt("Warm2", 0);

        // Position is restored only when all six keys exist. The values were truncated to ints on
        // save. y gets +1 here and another +1 from the offset, so a saved PPY of 10 places the
        // controller at y 12.
        if(PlayerPrefs.HasKey("PPX") && PlayerPrefs.HasKey("PPY") && PlayerPrefs.HasKey("PPZ") && PlayerPrefs.HasKey("PRX") && PlayerPrefs.HasKey("PRY") && PlayerPrefs.HasKey("PRZ")) {
            var pos = new Vector3(PlayerPrefs.GetInt("PPX"), PlayerPrefs.GetInt("PPY") + 1, PlayerPrefs.GetInt("PPZ"));
            var rot = new Vector3(PlayerPrefs.GetInt("PRX"), PlayerPrefs.GetInt("PRY"), PlayerPrefs.GetInt("PRZ"));
            GameObject.Find("FPSController").transform.position = pos + new Vector3(0, 1, 0);
            GameObject.Find("FPSController").transform.rotation = Quaternion.Euler(rot);
        }

        // Each slot that has a saved item id is worn again through gm.LoadWear. Slots without a
        // key are left as they are. Armor is recalculated once after all slots.
        foreach(Slot s in Enum.GetValues(typeof(Slot))) {
            if(PlayerPrefs.HasKey(s.ToString())) {
                gm.LoadWear(PlayerPrefs.GetString(s.ToString()));
            }
        }

        clothController.UpdateArmor();

        // Health is stored as a whole-number percentage. A saved 75 with healthMax 200 gives 0.75
        // * 200 = 150.
        var health = PlayerPrefs.GetInt("Health", 100) * 0.01f;

        health *= pd.healthMax;
        pd.healthCurrent = health;

        InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt("InventoryMaxSize", 9);
        InventoryBackpack.Instance.UpdateUI();

        // The fog mask comes from the "fogOfWar" file, not from PlayerPrefs.
        gm.fog.LoadMask(GameController.Instance.LoadTextureFromFile("fogOfWar"));

        FlyingStarPoint[] flyingStarPoints = FindObjectsOfType<FlyingStarPoint>();
        foreach(FlyingStarPoint sp in flyingStarPoints) {
            // Each star point is keyed by its ident. With no saved value it keeps its current
            // type, and UpdateState then runs for it either way.
            sp.mapaPoint.ChangeTo((MapPointHolder.MapPointType) PlayerPrefs.GetInt("StarPoint" + sp.ident, (int) sp.mapaPoint.type));
            sp.UpdateState();
        }

        var hotPanel = InventoryHotPanel.Instance;
        // Hot-panel items are re-added in saved index order, up to FastAccessCount. Each saved
        // name must be a key in the backpack's itemsDictionary, because the indexer throws on a
        // missing key.
        var count = PlayerPrefs.GetInt("FastAccessCount", 0);
        for(int i = 0; i < count; i++) {
            var itemName = PlayerPrefs.GetString("FastAccess" + i, string.Empty);
            InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[itemName]);
        }
    }

    /// <summary>
    /// A missing key and a stored 0 both give 0, and that count is still passed to LootTheItem.
    /// </summary>
    void LoadItem(string it, bool hidden) {
        var count = PlayerPrefs.HasKey("item" + it) ? PlayerPrefs.GetInt("item" + it, 0) : 0;
        gm.LootTheItem(it, count, hidden);
    }

    /// <summary>
    /// Position and rotation are truncated to ints, so x 12.8 is saved as 12 and a rotation of
    /// 359.6 as 359.
    /// </summary>
    public void SaveAll() {
        print("SAVE ALL");
        var pos = GameObject.Find("FPSController").transform.position;
        var rot = GameObject.Find("FPSController").transform.rotation.eulerAngles;
        PlayerPrefs.SetInt("PPX", (int)pos.x);
        PlayerPrefs.SetInt("PPY", (int)pos.y);
        PlayerPrefs.SetInt("PPZ", (int)pos.z);
        PlayerPrefs.SetInt("PRX", (int)rot.x);
        PlayerPrefs.SetInt("PRY", (int)rot.y);
        PlayerPrefs.SetInt("PRZ", (int)rot.z);
        PlayerPrefs.SetInt("Day", gm.daynight.currentDay);

        PlayerPrefs.SetInt("scores", pd.scores);

        PlayerPrefs.SetInt("playerXP", pd.playerXP);
        PlayerPrefs.SetInt("playerLVL", pd.playerLVL);
        PlayerPrefs.SetFloat("daytime", GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().stime);

        // Health becomes a percentage of healthMax. 150 of 200 gives 75, which is stored as an
        // int.
        var health = pd.healthCurrent * 100;
        health /= pd.healthMax;

        PlayerPrefs.SetInt("Health", (int)health);
        PlayerPrefs.SetInt("Energy", (int)pd.energyCurrent);
        PlayerPrefs.SetInt("MaxEnergy", (int)pd.maxEnergyCurrent);
        PlayerPrefs.SetInt("Fullnes", (int)pd.fulnessCurrent);
        PlayerPrefs.SetInt("Warm2", (int)pd.warm2Current);

        PlayerPrefs.SetInt("InventoryMaxSize", InventoryBackpack.Instance.maxSize);

        for (int i = 0; i < weaponController.weapons.Length; i++) {
            PlayerPrefs.SetFloat("WeaponDurability" + i, weaponController.weapons[i].durability);
            PlayerPrefs.SetInt("WeaponEnchanted" + i, weaponController.weapons[i].isEnchanted ? 1 : 0);
        }

        // The same enumeration counter as in LoadAll, so each index points back to the same cloth.
        int clothIndex = 0;
        foreach (Cloth v in clothController.clothes.Values) {
            PlayerPrefs.SetFloat("ClothDurability" + clothIndex, v.Durability);
            clothIndex++;
        }

        foreach (var s in skillController.skills) {
            PlayerPrefs.SetInt("skill" + s.skillType + "Level", s.level);
            PlayerPrefs.SetInt("skill" + s.skillType + "Step", s.steps);
        }

        PlayerPrefs.SetInt("AvailibleSkills", SkillController.Instance.availibleSkills);
        PlayerPrefs.SetFloat("skillHealthCounter", skillController.healthCounter);
        PlayerPrefs.SetFloat("skillEnergyCounter", skillController.energyCounter);
        PlayerPrefs.SetFloat("skillStarveCounter", skillController.starveCounter);

        var mission = GameController.Instance.missionController;
        
        PlayerPrefs.SetInt("CurrentMission", mission.currentMission);

        for (int i = 0; i < mission.missions.Count; i++) {
            var m = mission.missions[i];
            for (int j = 0; j < m.subMissions.Count; j++) {
                PlayerPrefs.SetInt("Mission" + i + "_sm" + j, m.subMissions[j].doneChecks);
            }
        }

        //items
        foreach (var key in ItemsSetup.Instance.itemsDictionary.Keys) {
            // A value is written for every known item id, 0 when it is not held. This overwrites
            // counts left from an earlier save.
            SaveItem(key);
        }

        // Worn slots store the item's id. Empty slots have their key deleted, so LoadAll does not
        // put old clothing back on.
        foreach(Slot s in Enum.GetValues(typeof(Slot))) {
            if(clothController.weared.ContainsKey(s)) {
                PlayerPrefs.SetString(s.ToString(), clothController.weared[s].Stats.itemID);
            } else {
                PlayerPrefs.DeleteKey(s.ToString());
            }
        }

        GameController.Instance.SaveTextureToFile(gm.fog.mask, "fogOfWar");

        FlyingStarPoint[] flyingStarPoints = FindObjectsOfType<FlyingStarPoint>();
        foreach (FlyingStarPoint sp in flyingStarPoints) {
            PlayerPrefs.SetInt("StarPoint" + sp.ident, (int) sp.mapaPoint.type);
        }

        var hotPanel = InventoryHotPanel.Instance;
        
        // Entries are numbered in the hot panel dictionary's enumeration order. The count is
        // written last and tells LoadAll how many indices to read.
        var count = 0;
        foreach(var entry in hotPanel.itemsDictionary) {
            PlayerPrefs.SetString("FastAccess" + count, entry.Key);
            count++;
        }

        PlayerPrefs.SetInt("FastAccessCount", count);
    }

    void SaveItem(string it) {
        // Gives 0 unless the backpack holds the item with a positive count.
        var count = InventoryBackpack.Instance.HaveItem(it) && InventoryBackpack.Instance.GetItemCount(it) > 0 ? InventoryBackpack.Instance.GetItemCount(it) : 0;
        PlayerPrefs.SetInt("item" + it, count);
    }

    /// <summary>
    /// Clears the whole PlayerPrefs store and then removes the listed keys by name. It also resets
    /// the fog mask and deletes its file, clears builds, and stores the action for Update to run
    /// after a 0.7 second unscaled delay.
    /// </summary>
    public void DeleteAll(UnityEngine.Events.UnityAction action) {
        replayAction = action;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");
        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");
        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");
        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");
        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");
        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");

        PlayerPrefs.DeleteKey("Day");

        PlayerPrefs.DeleteKey("scores");

        PlayerPrefs.DeleteKey("playerXP");
        PlayerPrefs.DeleteKey("playerLVL");

        PlayerPrefs.DeleteKey("Health");
        PlayerPrefs.DeleteKey("Energy");
        PlayerPrefs.DeleteKey("MaxEnergy");
        PlayerPrefs.DeleteKey("Fullnes");
        PlayerPrefs.DeleteKey("Warm");

        PlayerPrefs.DeleteKey("tutor");


        GameController.Instance.fog.CreateNewMask();
        GameController.Instance.DeleteFileAt("fogOfWar");

        foreach (var key in ItemsSetup.Instance.itemsDictionary.Keys) {
            ClearItem(key);
        }

        foreach(Slot s in clothController.weared.Keys) {
            PlayerPrefs.DeleteKey(s.ToString());
        }

        foreach (var s in skillController.skills) {
            PlayerPrefs.DeleteKey("skill" + s.skillType + "Level");
            PlayerPrefs.DeleteKey("skill" + s.skillType + "Step");
        }

        BuildSaverFile.Instance.ClearAllBuilds();
        
        // Written after the wipe, so this key holds 1 once the reset is done.
        PlayerPrefs.SetInt("t", 1);

        // Starts the replay countdown in Update.
        timeBeforeReplay = 0;
    }

    void ClearItem(string it) {
        PlayerPrefs.DeleteKey("item" + it);
    }

    // Use this for initialization
    void Start () {
        // The references LoadAll, SaveAll and DeleteAll rely on. A call to them before Start runs
        // finds them unset.
        gm = GameController.Instance;
        pd = gm.playerData;
        weaponController = gm.weaponController;
        clothController = gm.clothController;
        skillController = SkillController.Instance;
    }
	
	// Update is called once per frame
	void Update () {
        // Autosave: SaveAll, then builds, then the progress bar coroutine.
        if(isSaving) {
            timer += Time.deltaTime;
            if(timer >= saveEvery) {
                timer = 0;
                Debug.LogWarning("AutoSaving...");
                SaveAll();
                BuildSaverFile.Instance.SaveAllBuilds();

                StartCoroutine(SavingBar());
            }
        }

        // Uses unscaled time so the delay still runs out when Time.timeScale is 0. After the
        // action runs, the time scale is set back to 1.
        if(timeBeforeReplay >= 0) {
            timeBeforeReplay += Time.unscaledDeltaTime;
            if(timeBeforeReplay > 0.7f) {
                replayAction();
                Time.timeScale = 1;
                timeBeforeReplay = -1;
            }
        }
    }

    /// <summary>
    /// 50 steps of 1/50 s each fill the bar from 0 to 49 over about one second, then the bar is
    /// hidden.
    /// </summary>
    IEnumerator SavingBar() {
        float time = 1;
        int count = 50;
        savingBar.gameObject.SetActive(true);
        savingBar.SetMax(count);
        savingBar.SetMin(0);
        for(int i = 0; i < count; i++) {
            savingBar.SetCurrent(i);
            yield return new WaitForSeconds(time / count);
        }
        savingBar.gameObject.SetActive(false);
    }
}
