using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Sleeping : MonoBehaviour
{
    DayNightSurvival daynight;
    GameObject textSleeping;
    //--
    GameObject btnSleep;
    //--
    Image faderBlack1;
    Image faderBlack2;
    //--
    float sleepTime = 3f;
	float timer;
    PlayerData pd;

    /// <summary>
    /// Sleeping runs for twice sleepTime. The fader in Update goes dark, holds black, then clears,
    /// and restorePending lets the restore run once.
    /// </summary>
    public void Sleeeep() //sleep метод
    {
        timer = sleepTime*2;
        textSleeping.SetActive(true);
        GameController.Instance.HideJOY();
        btnSleep.SetActive(false);
        GameController.Instance.cameraAnimator.SetTrigger("Sleep"); //усыпляется
        restorePending = true;
        // The cooldown runs for sleepTime only, which is half of the timer.
        GameController.Instance.cooldown.StartCooldown(null, sleepTime, false);
        AnalyticsPack.Analytics.Instance.events.survival.Sleep();
    }

    private void Awake()
    {
        pd = GameController.Instance.playerData;
        //--
        timer = 0f;
        //--
        daynight = GameController.Instance.daynight;
        textSleeping = GameController.Instance.textSleeping;
        //--
        faderBlack1 = GameController.Instance.faderBlack1;
        faderBlack2 = GameController.Instance.faderBlack2;
        //--
        btnSleep = GameController.Instance.btnSleep;   //кнопка сна
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Vector3 pos = col.transform.position;
            // Sleeping is offered only when the player is above the water object's height. The
            // object is found by name each time the player enters.
            if (pos.y > GameObject.Find("WaterProDaytime").transform.position.y)
            {
                btnSleep.SetActive(true);
                // Pressing the button starts sleep through this listener. OnTriggerExit clears it
                // again.
                btnSleep.GetComponent<EventTrigger>().triggers[0].callback.AddListener((data) => { Sleeeep(); });
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            btnSleep.SetActive(false);
            // Removing all listeners keeps a later entry from stacking a second Sleeeep call.
            btnSleep.GetComponent<EventTrigger>().triggers[0].callback.RemoveAllListeners();
        }
    }

    #region param_for_sleeping
    bool restorePending;
    float clearness;
    #endregion

    private void Update()
    {
        if (timer > 0f) //спит
        {
            timer -= Time.deltaTime;
            #region animFader
            // With sleepTime 3, timer runs from 6 to 0. At 6, clearness is 2 and is clamped to 1,
            // so the screen is clear. At 4, clearness is 0 and the screen is black. From 4 to 2, it
            // is below 0, so the screen stays black. From 2 to 0, it clears again.
            clearness = Mathf.Abs(timer - sleepTime) - 1;

            if (clearness > 1) //анимация спит
            {
                clearness = 1;
            }
            else if (clearness < 0)
            {
                clearness = 0;
                // The restore runs on the first dark frame only. restorePending is set again only
                // by Sleeeep.
                if (restorePending)
                {
                    pd.ChangeHealth(pd.healthMax * 0.25f);
                    pd.ChangeMaxEnergy(pd.maxEnergyMax);
                    pd.ChangeEnergy(pd.energyMax);
                    // Game time moves on by a tenth of sleepTime.
                    daynight.AddTime(sleepTime * 0.1f);
                    restorePending = false;
                }
            }
            faderBlack1.color = new Color(0, 0, 0, 1 - clearness);
            faderBlack2.color = new Color(0, 0, 0, 1 - clearness);
            #endregion
            // timer is reset to exactly 0 so Update stops working until the next Sleeeep.
            if (timer <= 0) //проснулся
            {
                timer = 0f;
                GameController.Instance.ShowJOY();
                textSleeping.SetActive(false);
            }
        }        
    }
}
