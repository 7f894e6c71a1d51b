/*
 * Holds the player's survival stats (health, energy, max energy, fulness, oxygen, water and
 * temperature), along with XP, level and score, and mirrors each into a StatBar or Text.
 * UpdateStats is the per-tick driver: while gameState is Play it adds a fixed per-step amount to
 * each stat and deals damage for any stat that has run below zero. It then clamps and redraws
 * every stat through the Update* methods. The Change* methods make one-off adjustments; all damage
 * goes through ChangeHealth, which applies clothing resistance and records the reason handed to
 * PlayerController.Death. Start caches the PlayerController and ClothController, which ApplyWarm
 * and ChangeHealth use, so they need Start to have run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour {
    const float LOW_HEALTH_INFO_TIME = 15f;

    public float lastHealth;
    public int Score;
    public GameState gameState;
    public RecipeList recList;

    [Header("Energy")]
    public bool useEnergy = true;
	public float energyRegenPerSecond = 2f;
	float energyRegenStore;
	/// <summary>
	/// The per-step amount is energyRegenPerSecond times fixedDeltaTime, cached on first read: with
	/// 2 per second and a fixedDeltaTime of 0.02, each UpdateStats call adds 0.04. A cached 0
	/// counts as unset, and the cache does not follow later changes to the per-second rate.
	/// </summary>
	float energyRegenModifier {
		get {
			if (energyRegenStore == 0f)
				energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime; 
			return energyRegenStore;
		}
	}

	public string maxEnergyText;
	[Header("MaxEnergy")]
	public bool useMaxEnergy = true;
	public float maxEnergyRegenPerSecond = 2f;
	float maxEnergyRegenStore;
	float maxEnergyRegenModifier {
		get {
			if (maxEnergyRegenStore == 0f)
				maxEnergyRegenStore = maxEnergyRegenPerSecond * Time.fixedDeltaTime; 
			return maxEnergyRegenStore;
		}
	}
	float maxEnergyTimer = 0.0f;

    [Header("Fulness")]
    public bool useFulness = true;
	public float fulnessRegenPerSecond = -0.2f;
	float fulnessRegenStore;
	/// <summary>
	/// The default rate of -0.2 per second gives -0.004 per step with a 0.02 fixedDeltaTime, so
	/// fulness drains.
	/// </summary>
	float fulnessRegenModifier {
		get {
			if (fulnessRegenStore == 0f)
				fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
			return fulnessRegenStore;
		}
	}
	/// <summary>
	/// This counts down while fulness is below hungryModifier of its max; the hungry text is shown
	/// when it reaches zero, and the countdown then restarts from hungryTime.
	/// </summary>
	public float hungryTimer = 0.0f;
	public float hungryModifier = 0.3f;
	public string hungryText = "I am hungry";
	public float hungryTime = 20.0f;

	[Header("Oxygen")]
	public bool useOxygen = true;
	public float oxygenUnderRegenPerSecond = -3f;
	float oxygenUnderRegenStore;
	float oxygenUnderRegenModifier {
		get {
			if (oxygenUnderRegenStore == 0f)
				oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime; 
			return oxygenUnderRegenStore;
		}
	}

	public float oxygenOverRegenPerSecond = 11f;
	float oxygenOverRegenStore;
	float oxygenOverRegenModifier {
		get {
			if (oxygenOverRegenStore == 0f)
				oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime; 
			return oxygenOverRegenStore;
		}
	}

	[Header("Water")]
	public bool useWater = true;
	public float waterRegenPerSecond = -0.2f;
	float waterRegenStore;
	float waterRegenModifier {
		get {
			if (waterRegenStore == 0f)
				waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime; 
			return waterRegenStore;
		}
	}

	[Header("Inventory")]
	public InventoryStats inventoryStats;

	[Header("Warm")]
	public bool useWarm = true;
	public float warmModifier = 0.2f;
	public string warmColdText = "I am ...";
	public string warmWarmText = "I am ...";
	public float warmTime = 10.0f;
	/// <summary>
	/// This counts up while the temperature is beyond ±80; the warm or cold text is shown when it
	/// passes warmTime.
	/// </summary>
	public float warmTimer = -1;

    public bool nearFire;
    public bool warmHypothermia;

	[Header("Warm2")]
	public float warm2Current;
	public float warm2Max = 100f;
	public float warm2Regen = 0.06f;


    [Header("Параметры игрока")]
    public int playerXPtogetLVL;
    public int playerXPtogetLVLprev;
    [HideInInspector]    private int _scores;
    [HideInInspector]    private int _playerXP;
    [HideInInspector]    private int _playerLVL;

    [Header("Stats")]
    public float healthMax;
	public float healthCurrent;

	public float energyMax;
	public float energyCurrent;

	public float maxEnergyMax;
	public float maxEnergyCurrent;

	public float fulnessMax;
	public float fulnessCurrent;

	public float oxygenMax;
	public float oxygenCurrent;

	public float waterMax;
	public float waterCurrent;

	[Header("References")]
	public UnderwaterCamera underwaterCamera;

	private float healthInfoTimer = -1f;

	public Animator redEffectAnimator;

	public Text scoreText;
	public Text scoreMarketText;
    public Text levelText;

    [Header("References/bar")]
    public StatBar barHealth;
	public StatBar barEnergy;
	public StatBar barMaxEnergy;
	public StatBar barFulness;
	public StatBar barOxygen;
	public StatBar barWater;
    public StatBar barWarm;
    public StatBar barCold;
    public StatBar barXp;
    public StatBar barXp2;

    [Header("Counters")]
	public List<int> counterGathered;

	public int playerLVL
    {
        get { return _playerLVL; }
        set
        {
            _playerLVL = value;
            // Setting the level also writes it to levelText, so levelText must be assigned before
            // any level change.
            levelText.text = value.ToString();
        }
    }
    public int scores
    {
        get { return _scores; }
        set
        {
            _scores = value;
            scoreText.text = _scores.ToString();
            scoreMarketText.text = _scores.ToString();
        }
    }
    /// <summary>
    /// The setter writes raw XP to both bars; PlayerXPAdd then overwrites them with progress within
    /// the current level.
    /// </summary>
    public int playerXP
    {
        get { return _playerXP; }
        set
        {
            _playerXP = value;
            barXp.SetCurrent(_playerXP);
            barXp2.SetCurrent(_playerXP);
        }
    }
    public float lastHit;
	float lastHitTimer;
	string lastHitReason = "unknown";

	PlayerController pc;
	ClothController cc;

	/// <summary>
	/// Every stat starts full and its bar's range is set here. The warm and cold bars start from
	/// whatever warm2Current holds in the inspector.
	/// </summary>
	void Awake () {
		healthCurrent = healthMax;
		lastHealth = healthCurrent;
		if (barHealth) {
			barHealth.SetMax((int)healthMax);
			barHealth.SetCurrent((int)healthCurrent);
		}

		energyCurrent = energyMax;
        barEnergy.gameObject.SetActive(useEnergy);
        if (barEnergy) {
			barEnergy.SetMax((int)energyMax);
			barEnergy.SetCurrent((int)energyCurrent);
		}

		maxEnergyCurrent = maxEnergyMax;
		barMaxEnergy.gameObject.SetActive(useMaxEnergy);
		if (barMaxEnergy) {
			barMaxEnergy.SetMax((int)maxEnergyMax);
			barMaxEnergy.SetCurrent((int)maxEnergyCurrent);
		}

		fulnessCurrent = fulnessMax;
        barFulness.gameObject.SetActive(useFulness);
        if (barFulness) {
			barFulness.SetMax((int)fulnessMax);
			barFulness.SetCurrent((int)fulnessCurrent);
		}

		oxygenCurrent = oxygenMax;
		barOxygen.gameObject.SetActive(useOxygen);
		if (barOxygen) {
			barOxygen.SetMax((int)oxygenMax);
			barOxygen.SetCurrent((int)oxygenCurrent);
		}

		if(barWarm) {
			barWarm.SetMax((int)warm2Max);
			barWarm.SetCurrent((int)warm2Current);
			barCold.SetMax((int)warm2Max);
			barCold.SetCurrent((int)warm2Current);
		}

		waterCurrent = waterMax;
		barWater.gameObject.SetActive(useWater);
		if (barWater) {
			barWater.SetMax((int)waterMax);
			barWater.SetCurrent((int)waterCurrent);
		}
	}
		
	void Start() {
		pc = GameController.Instance.playerController;
		cc = GameController.Instance.clothController;
	}

    /// <summary>
    /// The ad is shown once per call, however many levels are gained. The loop then grants one
    /// level and one skill point for each threshold passed. Thresholds come from
    /// (int)(L*sqrt(L))*15: reaching level 2 sets the next threshold to (int)2.83*15 = 30 and the
    /// previous to 15, and level 3 gives 75 and 30.
    /// </summary>
    public void PlayerXPAdd(int x)
    {
        playerXP += x;
        if (playerXP >= playerXPtogetLVL)
        {
            Ad_Manager.Instance.Show("levelup");
        }
        while (playerXP >= playerXPtogetLVL) //следующий левел
        {
            playerLVL++;
            playerXPtogetLVL = (int)(playerLVL * Mathf.Sqrt(playerLVL)) * 15;
            playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 15;
            SkillController.Instance.availibleSkills++; //+очко скилла, ждущего распределения
        }
        // The bars show progress within the level: at level 2 (thresholds 15 and 30) with 20 XP,
        // the bar has a max of 15 and a current of 5.
        barXp.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp.SetMin(0);
        barXp.SetCurrent(playerXP - playerXPtogetLVLprev);
        barXp2.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp2.SetMin(0);
        barXp2.SetCurrent(playerXP - playerXPtogetLVLprev);
    }


    public void UpdateStats () {

		// Health is clamped and checked for death before the Play check, so death can still fire
		// while the game is not in Play.
		UpdateHealth ();
		
		if (gameState == GameState.Play) {

			if (useEnergy) {
					energyCurrent += energyRegenModifier;
			}

			if (useMaxEnergy) {
				// Energy is capped by the max-energy value from before this step's change.
				energyCurrent = Mathf.Min (maxEnergyCurrent, energyCurrent);
                    maxEnergyCurrent += maxEnergyRegenModifier;

				// The amount is added a second time while the player is moving, so moving doubles
				// this step's change to max energy.
				if (GameController.Instance.playerController.fps.isMoving)
					maxEnergyCurrent += maxEnergyRegenModifier;
				// With no max energy left, the player is marked tired and loses 0.04 health per
				// step with the reason "tired".
				if (maxEnergyCurrent <= 0f) {
					GameController.Instance.playerController.fps.isTired = true;

					ChangeHealth (-0.04f, false, true, "tired");
				} else {
					GameController.Instance.playerController.fps.isTired = false;
				}
			}


			if (useFulness) {
				fulnessCurrent += fulnessRegenModifier;
				if (fulnessRegenModifier < 0f)
				{
					// The starvation skill receives the share of fulnessMax drained this step.
					SkillController.Instance.AddStarve((-fulnessRegenModifier)/fulnessMax);
				}
				// UpdateFulness clamps fulness to 0 at the end of each tick, so once it is empty
				// every step dips just below 0 and costs 0.04 health.
				if (fulnessCurrent < 0f) {
					ChangeHealth (-0.04f, false, true, "starvation");
				}
			}

			if (useWarm)
            {
			}

			if (useOxygen) {
				if (underwaterCamera.isUnder) {
					oxygenCurrent += oxygenUnderRegenModifier;
				} else {
					oxygenCurrent += oxygenOverRegenModifier;
				}

				if (oxygenCurrent < 0f) {
					// After the previous tick's clamp to 0, a negative value here is about one
					// step's drain (for example -0.06 at -3 per second), and that amount is dealt
					// as damage.
					ChangeHealth (oxygenCurrent, false, true, "drowned");
				}

				// The bar hides at a fixed 100, not at oxygenMax.
				if (oxygenCurrent >= 100f) {
					barOxygen.gameObject.SetActive (false);
				}
			}

			if (useWater) {
				waterCurrent += waterRegenModifier;

				if (waterCurrent < 0f) {
					ChangeHealth (waterCurrent, false, true, "dehydration");
				}
			}

			// -1 means the low-health notice is off. ChangeHealth sets this timer to 0.1 when
			// health falls below 20, so the notice appears almost at once. It then repeats every
			// 15 seconds while health stays under 20 and switches off otherwise. Unlike the stat
			// rates, this timer uses deltaTime.
			if (healthInfoTimer > 0.0f) {
				healthInfoTimer -= Time.deltaTime;
				if (healthInfoTimer <= 0.0f) {
					healthInfoTimer = LOW_HEALTH_INFO_TIME;
					if (healthCurrent < 20f) {
						LootJournal.Instance.AddText ("I should die soon");
					} else {
						healthInfoTimer = -1f;
					}
				}
			}
		}

		UpdateEnergy ();
		UpdateMaxEnergy();
		UpdateFulness ();
		UpdateOxygen ();
		UpdateWater ();
        if (useWarm)
            UpdateWarm();
    }

    /// <summary>
    /// Death fires only when health is at 0, time is running (Win and Lose set timeScale to 0) and
    /// the player is still active. It passes the reason from the most recent ChangeHealth call.
    /// </summary>
    public void UpdateHealth () {
		healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
		barHealth.SetMax((int)healthMax);
		barHealth.SetCurrent((int)healthCurrent);

		if (healthCurrent <= 0f && Time.timeScale > 0f) {
            if (pc.isActive)
            pc.Death (lastHitReason);
		}
	}

	public void UpdateEnergy () {
		energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
		barEnergy.SetCurrent((int)energyCurrent);
	}

	public void UpdateMaxEnergy() {
		maxEnergyCurrent = Mathf.Clamp(maxEnergyCurrent, 0f, maxEnergyMax);
		barMaxEnergy.SetCurrent((int)maxEnergyCurrent);

		// maxEnergyTimer starts at 0, so the first drop below 1 shows maxEnergyText at once; it
		// then repeats every hungryTime seconds.
		if (maxEnergyCurrent < 1f) {
			maxEnergyTimer -= Time.fixedDeltaTime;
			if (maxEnergyTimer <= 0f) {
				LootJournal.Instance.AddText(maxEnergyText);
				maxEnergyTimer = hungryTime;
			}
		}
	}

	public void UpdateFulness() {
		fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
		// With the defaults, the hungry text starts once fulness is below 0.3 × fulnessMax, for
		// example 30 out of 100.
		if (fulnessCurrent < hungryModifier * fulnessMax) {
			hungryTimer -= Time.fixedDeltaTime;
			if (hungryTimer <= 0f) {
				LootJournal.Instance.AddText (hungryText);
				hungryTimer =  hungryTime;
			}
		}

		barFulness.SetCurrent((int)fulnessCurrent);
	}

    public void UpdateWarm()
    {
        // Temperature drifts toward 0 by warm2Regen per second. Mathf.Sign(0) is 1, so at 0 a
        // small negative step is applied: 0.06 × 0.02 = 0.0012, which ApplyWarm snaps back to 0
        // because it is below 0.06 × 0.2 = 0.012.
        ApplyWarm(-Mathf.Sign(warm2Current) * (warm2Regen) * Time.deltaTime); 

        if (Mathf.Abs(warm2Current) > 80)
        {
            warmTimer += Time.deltaTime;
            if (warmTimer > warmTime)
            {
                warmTimer = 0;
                if (warm2Current < 0)
                {
                    LootJournal.Instance.AddText(warmColdText);
                }
                else if (warm2Current > 0)
                {
                    LootJournal.Instance.AddText(warmWarmText);
                }
            }
        } else
        {
            // Setting the timer to warmTime - 1 makes the first warning come about one second
            // after the temperature passes ±80.
            warmTimer = warmTime - 1;
        }

    }

    public void UpdateOxygen () {
		oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
		barOxygen.SetCurrent((int)oxygenCurrent);
	}

	public void UpdateWater () {
		waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
		barWater.SetCurrent((int)waterCurrent);
	}

	public void TestChangeHealth (float amount) {
		ChangeHealth (amount, true, true, "test");
	}

	public void TestChangeFulness (float amount) {
		ChangeFulness (amount);
	}

	/// <summary>
	/// A change is scaled by 1 minus the matching clothing resistance: with a coldResistance of
	/// 0.25, a value of -4 becomes -3. Values near zero snap to 0, the result is clamped to
	/// ±warm2Max, and only the bar for the current sign is shown.
	/// </summary>
	public void ApplyWarm(float value)
	{
        if (value <= 0f)
            warm2Current += (1f - cc.coldResistance) * value;
        else warm2Current += (1f - cc.warmResistance) * value;


        if (Mathf.Abs(warm2Current) < (warm2Regen * 0.2f))
            warm2Current = 0f;
        warm2Current = Mathf.Clamp(warm2Current, -warm2Max, warm2Max);
        if (warm2Current > 0)
        {
            barCold.gameObject.SetActive(false);
            barWarm.gameObject.SetActive(true);
            barWarm.SetCurrent(warm2Current);
        }else if (warm2Current < 0)
        {
            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(true);
            barCold.SetCurrent(-warm2Current);
        }
        else
        {
            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(false);
        }
        // Beyond ±92, heat or cold alike, the player has hypothermia. That sets fps.m_IsWalking to
        // the same flag and costs 0.5 health per second with the reason "temperature".
        warmHypothermia = (Mathf.Abs(warm2Current) > 92);
        pc.fps.m_IsWalking = warmHypothermia;
        if (warmHypothermia)
        {
            ChangeHealth(-0.5f * Time.deltaTime, false, true, "temperature");
        }
    }



    /// <summary>
    /// Every call, healing or zero included, delays interval ads for 10 seconds and overwrites
    /// lastHitReason. Damage is scaled by max(0, 1 - full resistance): with 0.3 resistance, -10
    /// becomes -7, and resistance of 1 or more blocks it. Healing is never scaled. The skill credit
    /// uses the unscaled amount.
    /// </summary>
    public void ChangeHealth (float amount, bool withAnimation = true, bool withEffect = true, string reason = "unknown") {
		Ad_Manager.Instance.HoldIntervalAdsForSeconds(10f);
		lastHit = Time.time;
		lastHitReason = reason;

		float applied = amount;
		if (amount < 0) {
			applied *= Mathf.Max (0, 1f - cc.GetFullResistance ());
		}

		healthCurrent += applied;


		if (amount < 0f) {
            SkillController.Instance.AddHealth((-amount)/healthMax);
			redEffectAnimator.SetFloat ("Health", healthCurrent / healthMax);
			if (withEffect)
				redEffectAnimator.SetTrigger ("Attack");
			if (withAnimation) {
				GameController.Instance.weaponController.cameraAnimator.SetTrigger ("GetHit");
				cc.Hit ();
			}
		} else if (amount > 0f) {
			redEffectAnimator.SetFloat ("Health", healthCurrent / healthMax);
			if (withEffect)
				redEffectAnimator.SetTrigger ("Heal");
		}

		UpdateHealth ();

		// Healing to 20 or more turns the low-health notice off. Damage below 20 turns it on only
		// if it is off, so repeated hits do not keep restarting the countdown.
		if (lastHealth != healthCurrent) {
			if (amount > 0f) {
				if (healthCurrent >= 20) {
					healthInfoTimer = -1f;
				}

			} else if (healthCurrent < 20 && healthInfoTimer == -1f) {
				healthInfoTimer = 0.1f;
			}

			lastHealth = healthCurrent;
		}
	}

	public void ChangeEnergy (float amount) {
		if (useEnergy) {
			energyCurrent += amount;
            if (amount < 0)
            {
                SkillController.Instance.AddEnergy((-amount) / energyMax);
            }

            if (useMaxEnergy) {
				// Energy can never exceed the current max-energy value while max energy is in use.
				energyCurrent = Mathf.Min (energyCurrent, maxEnergyCurrent);
			}
				
			UpdateEnergy ();
		}
	}

	public void ChangeMaxEnergy(float amount) {
		if (useMaxEnergy) {
			maxEnergyCurrent += amount;
			UpdateMaxEnergy();
		}
	}

	public void ChangeFulness (float amount) {
		if (useFulness) {
			fulnessCurrent += amount;

			// Unlike the per-tick drain, this deals the whole amount as damage: fulness 2 with an
			// amount of -5 goes to -3, so ChangeHealth(-5) runs before the clamp to 0.
			if (fulnessCurrent < 0f && amount < 0f) {
				ChangeHealth(amount, false, true, "starvation");
			}

			UpdateFulness ();
		}
	}

    public void ChangeWarm(float amount)
    {
        if (useWarm)
        {
            // This adds the amount directly, without clothing resistance; UpdateWarm then drifts,
            // clamps and redraws it.
            warm2Current += amount;

            if (warm2Current < 0 && amount < 0f)
            {
                ChangeHealth(amount, false, true, "temperature");
            }

            UpdateWarm();
        }
    }

	public void ChangeOxygen (float amount) {
		if (useOxygen) {
			oxygenCurrent += amount;

			if (oxygenCurrent < 0f && amount < 0f) {
				ChangeHealth(amount, false, true, "drowned");
			}
				
			UpdateOxygen ();
		}
	}

	public void ChangeWater (float amount) {
		if (useWater) {
			waterCurrent += amount;

			if (waterCurrent < 0f && amount < 0f) {
				ChangeHealth(amount, false, true, "dehydration");
			}

			UpdateWater ();
		}
	}

    public void ChangeStats(FoodItem food)
    {
        // Every food value is scaled by the same Cooking skill factor.
        float f = SkillController.Instance.Get3xValue(Skills.Cooking);
        ChangeStats(food.healingAmount * f, food.energyAmount * f, food.fulnessAmount * f, food.oxygenAmount * f, food.waterAmount * f, food.warmAmount * f);
    }

    /// <summary>
    /// Each stat is changed separately, in this order. Even a health value of 0 still goes through
    /// ChangeHealth, so eating sets lastHitReason to "unknown" and delays ads.
    /// </summary>
    public void ChangeStats(float health = 0f, float energy = 0f, float fulness = 0f, 
	                        float oxygen = 0f, float water = 0f, float warm = 0)	{
		ChangeHealth (health);
		ChangeEnergy (energy);
		ChangeFulness (fulness);
		ChangeOxygen (oxygen);
		ChangeWater (water);
        ChangeWarm (warm);
    }

	/// <summary>
	/// Health, energy and fulness keep their fill ratio when their max changes: 50/100 with +20
	/// becomes 60/120.
	/// </summary>
	public void ChangeMaxStats (float health, float energy, float warm, float warmCoaf, float starve, int AddSlot) {
        float f = healthCurrent / healthMax;
        healthMax += health;
        healthCurrent = Mathf.Lerp(0f, healthMax, f);


        f = energyCurrent / energyMax;
        energyMax += energy;
        energyCurrent = Mathf.Lerp(0f, energyMax, f);

        f = fulnessCurrent / fulnessMax;
          fulnessMax += starve;
        fulnessCurrent = Mathf.Lerp(0f, fulnessMax, f);

        warm2Max += warm;

        // AddSlot enlarges the backpack, and both inventory views are redrawn.
        InventoryBackpack.Instance.maxSize += AddSlot;
        InventoryBackpack.Instance.UpdateUI();
        InventoryBackpackBox.Instance.UpdateUI();

        UpdateHealth ();
		UpdateEnergy ();
		UpdateMaxEnergy ();
		UpdateFulness ();
		UpdateOxygen ();
		UpdateWater ();
        if (useWarm)
		    UpdateWarm();

		// Bar maxima are set after the redraw; the health bar's max was already set by
		// UpdateHealth.
		barEnergy.SetMax((int)energyMax);
        barMaxEnergy.SetMax((int)maxEnergyMax);
        barFulness.SetMax((int)fulnessMax);
		if (barWarm) {
			barWarm.SetMax((int)warm2Max);
			barCold.SetMax((int)warm2Max);
		}

		inventoryStats.UpdateStats();
	}

	public void AddScores (int value) {
		// This goes through the scores setter, so both score texts update.
		scores += value;
	}
}
