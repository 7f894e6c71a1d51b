/*
 * Tracks whether the player is still in play, their money and the crafting objects whose triggers
 * they are standing in. Damage and jump costs go to PlayerData, which calls Death when health runs
 * out. Death, Win and Lose end the level by clearing isActive, showing the result screen and
 * setting Time.timeScale to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using AnalyticsPack;

[RequireComponent(typeof(FirstPersonController))]
public class PlayerController : MonoBehaviour {
	public AudioSource getHitSound;
	public bool isActive;
    public int money;
    public Text[] wtxt;
    WeaponController wc;
    public PlayerData playerData;
    public float weight;

    public FirstPersonController fps;

    public bool inboat;

    public List<CraftingObject> craftingObjects;

    void Awake() {
        isActive = true;
        wc = GetComponent<WeaponController>();
        // Money comes from the PlayerPrefs key "money" when it exists; otherwise it starts at 300.
        money = PlayerPrefs.HasKey("money") ? PlayerPrefs.GetInt("money") : 300;
        fps = GetComponent<FirstPersonController>();

        craftingObjects = new List<CraftingObject>();

        UpdateScore();
    }

    public void GetHit(float damage) {
        getHitSound.Play();

        playerData.ChangeHealth(-damage);
    }

    public void OnJump() {
        playerData.ChangeEnergy(-6f);
    }

    public void UpdMissionGUI() {
    }

    public void UpdateScore() {
    }

    void Update() {
        // This runs every 20th frame rather than every frame, so these checks fire at a rate that
        // depends on frame rate.
        if (Time.frameCount % 20 == 0) {
            UpdateMissionGUI();
            WaterSlowUpd();
        }
    }

    public void UpdateMissionGUI() {
    }

    public void Death(string reason) {
        // PlayerData.UpdateHealth calls Death only while isActive is true, so clearing it here
        // stops death from firing again on later ticks at zero health.
        isActive = false;

		Debug.LogWarning("YOU DIE!");
		GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
		Ad_Manager.Instance.Show("lose");

		Lose();
    }

    public void HideGameGUI() {
        GameObject.Find("Game").SetActive(false);
    }

    public void Win() {
		isActive = false;
        Debug.LogWarning("YOU WIN!");
        Analytics.Instance.events.main.WinLevel(-1);
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.WinWindow;
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.HideJOY();
		Time.timeScale = 0f;
	}

	public void Lose() {
		isActive = false;
        Debug.LogWarning("YOU LOSE!");
        Analytics.Instance.events.main.Loselevel(-1);
        Analytics.Instance.CurrentMenu = AnalyticsPack.Menu.LoseWindow;
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.HideJOY();
		// A timeScale of 0 pauses the game; PlayerData.UpdateHealth also skips the death check
		// while timeScale is 0, so a won or lost level cannot then trigger Death.
		Time.timeScale = 0f;
	}

    public void StopAll() {
    }

    public void StartAll() {
    }

    public void WaterSlowUpd() {

    }

    /// <summary>
    /// This is a linear search that returns the index of the first nearby crafting object whose
    /// currentType equals type, or -1 when none matches or the list is empty.
    /// </summary>
    public int GetCraftingObject(string type) {
        for (int i = 0; i < craftingObjects.Count; i++) {
            if (craftingObjects[i].currentType == type) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// List.Add keeps duplicates, so an object entered through two triggers is listed twice, and
    /// each exit's Remove drops only one entry.
    /// </summary>
    public void OnTriggerEnter(Collider Coll) {
        if (Coll.gameObject.GetComponent<CraftingObject>()) {
            craftingObjects.Add(Coll.GetComponent<CraftingObject>());
        }
    }

    public void OnTriggerExit(Collider Coll) {
        if (Coll.gameObject.GetComponent<CraftingObject>()) {
            craftingObjects.Remove(Coll.GetComponent<CraftingObject>());
        }
    }

}
