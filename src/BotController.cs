/*
 * Drives one enemy or animal bot each frame while the game is in Play. It wanders at random,
 * chases and attacks or flees from the player, and removes itself when too far away, out of its
 * border, or sunk below the water. Update reads the player's position from GameController, picks
 * movement from State and BehaviourType, and passes damage to playerData.ChangeHealth. GetHit
 * lowers HealthCurrent from outside, and the next Update that finds zero health calls Death. Death
 * pays rewards, enables LootItem and reshapes the collider, then DelayedDestroy and LateDisappear
 * sink and destroy the corpse. The timers wtmr, attackTimer and outOfBorderTimer are shared
 * between Update and the trigger and collision handlers.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// LootItem is required because Awake disables it and Death enables it again, so loot is only
/// offered by a dead bot.
/// </summary>
[RequireComponent(typeof(LootItem))]
public class BotController : MonoBehaviour
{
    [Header("Тип бота")] public BotType Type;
    [Header("Тип анимации")] public bool WithAnimation;
    /// <summary>
    /// When set, Awake and PlayAnimation use the legacy Animation component on AnimationObject;
    /// otherwise they use its Animator.
    /// </summary>
    public bool IsAnimation;
    public GameObject AnimationObject;
    /// <summary>
    /// ParticleShoot switches these on for 0.2 seconds after each shot.
    /// </summary>
    public GameObject[] particleWhileAttack;

    // настройка бота
    [Header("Настройка бота")] public BotState State = BotState.Walk;
    public BotAggressiveness BehaviourType = BotAggressiveness.Aggressive;
    public int Scores;
    public int Experience = 50;
    public int HealthMax = 10;
    public float HealthCurrent;
    public float MoveSpeed = 1f;
    /// <summary>
    /// The bot is destroyed once the player is farther than this from AttackingPlace.
    /// </summary>
    public float FarDistance = 180f;
    public float DistanceToFollow = 60f;
    public float DistanceToAttack = 2.2f;
    /// <summary>
    /// A fish is kept at or below this height, and any other bot is destroyed below WaterHeight -
    /// 2.5.
    /// </summary>
    public float WaterHeight;
    public Transform AttackingPlace;
    /// <summary>
    /// Percent chance that a shooter's shot lands, compared with Random.Range(0, 100). At 100 every
    /// shot hits and at 0 none does.
    /// </summary>
    public float ChanceToAttack = 100f;
    public float CurrentDistance;
    public int Damage = 2;
    public float AttackTime = 1.5f;
    private bool isAlive = true;
    private bool canAttack = true;
    public bool canShoot;
    /// <summary>
    /// Seconds a corpse stays before it sinks. DelayedDestroy cuts it to zero when the player is
    /// more than 100 away.
    /// </summary>
    private float deadTimer = 60;
    private BotHealthBar botHealthBar;
    /// <summary>
    /// Base speed, multiplied by 4.5 in Run and by 2.5 in Walk.
    /// </summary>
    private float runSpeed;
    /// <summary>
    /// Yaw change in degrees per second while walking or running.
    /// </summary>
    private float turnSpeed;
    private Transform playerTransform;
    private float attackTimer;
    /// <summary>
    /// While above zero, wandering rolls and chase or flee logic are skipped, so a turn away from
    /// water or an obstacle can play out.
    /// </summary>
    public float wtmr;
    private float wanderTimer;
    private float outOfBorderTimer;
    /// <summary>
    /// Set to 8 when a shooter sees the player. While it is positive, a shooter out of range walks
    /// on instead of giving up.
    /// </summary>
    public float lastSeenPlayer;
    public bool isElite;
    public bool canMoveInWater;
    /// <summary>
    /// Last yaw source. The full rotation is stored here and then flattened to yaw only.
    /// </summary>
    private Quaternion heading;


    private AudioSource sound;

    [Header("Звуки Атаки/Урона/Смерти")] public AudioSource soundAttack;
    public AudioSource soundGetHit;
    public AudioSource soundDeath;
    bool hasSound;

    private Animator animatorbot;
    private Animation animationbot;
    private Rigidbody rb;
    private float barTimer;
    private Quaternion rotationOnDeath;

    private void Awake()
    {
        // Loot stays off until Death turns it back on.
        this.GetComponent<LootItem>().enabled = false;
        HealthCurrent = HealthMax;
        playerTransform = GameController.Instance.pltr;
        heading = transform.rotation;
        sound = GetComponent<AudioSource>();

        // hasSound only gates the death sound. PlaySound itself already skips a null source.
        if (soundAttack != null && soundDeath != null && soundGetHit != null)
        {
            hasSound = true;
        }
        else
        {
            Debug.LogWarning("some sounds not found");
        }

        // AnimationObject must carry an Animation when IsAnimation is set, and an Animator
        // otherwise.
        if (IsAnimation)
        {
            animationbot = AnimationObject.GetComponent<Animation>();
        }
        else
        {
            animatorbot = AnimationObject.GetComponent<Animator>();
        }

        rb = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        playerTransform = GameController.Instance.pltr;
    }

    private void OnEnable()
    {
        // ChangeState is called after setting State so a new random turnSpeed is also drawn.
        State = BotState.Walk;
        PlayAnimation("walk");
        ChangeState(BotState.Walk);
        // Wandering uses half of MoveSpeed, so with MoveSpeed 1 a walk covers 0.5 * 2.5 = 1.25
        // units a second. A chase sets runSpeed to MoveSpeed, which doubles that.
        runSpeed = MoveSpeed / 2f;
    }

    /// <summary>
    /// State is assigned before PlayAnimation because the Animator path sends State as an integer.
    /// Walk draws a turn rate in [-45, 45] and Run one in [-65, 65], so wandering paths curve, and
    /// runs can curve harder.
    /// </summary>
    private void ChangeState(BotState newState)
    {
        State = newState;
        if (State == BotState.Idle)
        {
            PlayAnimation("idle");
        }
        else if (State == BotState.Walk)
        {
            PlayAnimation("walk");
            turnSpeed = Random.Range(-45f, 45f);
        }
        else if (State == BotState.Run)
        {
            PlayAnimation("run");
            turnSpeed = Random.Range(-65f, 65f);
        }
        else if (State == BotState.Attack)
        {
            PlayAnimation("attack");
        }
        else if (State == BotState.Death)
        {
            PlayAnimation("death");
        }
    }

    private void Update()
    {
        // Nothing runs outside Play, so pausing freezes movement, attacks and corpse timers alike.
        if (GameController.Instance.playerData.gameState == GameState.Play)
        {
            if (isAlive)
            {
                // Death is detected here rather than in GetHit, so it happens on the frame after
                // the killing hit.
                if (HealthCurrent > 0f)
                {
                    // Counts up once OnTriggerExit of a "botBorder" has started it; a zero value
                    // stays zero. Past 3 seconds out of the border the bot is removed.
                    outOfBorderTimer = outOfBorderTimer > 0 ? outOfBorderTimer + Time.deltaTime : 0;
                    // Destroy takes effect after the frame ends, so the rest of this Update still
                    // runs once.
                    if (outOfBorderTimer > 3)
                    {
                        if (BotSpawnPoint.allBots != null && BotSpawnPoint.allBots.Contains(gameObject))
                        {
                            BotSpawnPoint.allBots.Remove(gameObject);
                        }

                        Destroy(gameObject);
                    }


                    // Distance is measured from AttackingPlace rather than the bot's root, so
                    // AttackingPlace must be assigned.
                    CurrentDistance =
                        Vector3.Distance(GameController.Instance.pltr.position, AttackingPlace.position);
                    if (CurrentDistance > FarDistance)
                    {
                        if (BotSpawnPoint.allBots != null && BotSpawnPoint.allBots.Contains(gameObject))
                        {
                            BotSpawnPoint.allBots.Remove(gameObject);
                        }

                        Destroy(gameObject);
                    }

                    // Any damage permanently turns Calm into Aggressive and Weak into Flee. Other
                    // behaviours are unchanged.
                    if (HealthCurrent < HealthMax)
                    {
                        // switch BehaviourType
                        if (BehaviourType == BotAggressiveness.Calm)
                        {
                            BehaviourType = BotAggressiveness.Aggressive;
                        }
                        else if (BehaviourType == BotAggressiveness.Weak)
                        {
                            BehaviourType = BotAggressiveness.Flee;
                        }
                    }

                    // Walk and Run turn by turnSpeed and move forward. With runSpeed 1, Run covers
                    // 4.5 units a second. Idle only clears pitch and roll.
                    if (State == BotState.Run)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f,
                            transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f));
                        transform.position += (transform.forward * runSpeed * 4.5f * Time.deltaTime);
                    }
                    else if (State == BotState.Walk)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f,
                            transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0f));
                        transform.position += (transform.forward * runSpeed * 2.5f * Time.deltaTime);
                    }
                    else if (State == BotState.Idle)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0f,
                            transform.rotation.eulerAngles.y, 0f));
                    }

                    // Counts down and clamps at zero. The block below runs only at exactly zero.
                    wtmr = wtmr > 0 ? wtmr - Time.deltaTime : 0;
                    if (wtmr == 0)
                    {
                        // Every two seconds a roll of 0 to 9 decides the state. A 1 walks (or
                        // idles for the default Type), a 2 runs, a 3 walks, and the other seven
                        // keep the current state.
                        wanderTimer += Time.deltaTime;
                        if (wanderTimer > 2)
                        {
                            wanderTimer = 0;
                            int roll = Random.Range(0, 10);
                            if (roll == 1)
                            {
                                if (Type != default(BotType))
                                {
                                    ChangeState(BotState.Walk);
                                }
                                else
                                {
                                    ChangeState(BotState.Idle);
                                }
                            }
                            else if (roll == 2)
                            {
                                ChangeState(BotState.Run);
                            }
                            else if (roll == 3)
                            {
                                ChangeState(BotState.Walk);
                            }
                        }

                        // Only the sign matters, so the value may fall far below zero.
                        lastSeenPlayer -= Time.deltaTime;

                        // aggressive behavior
                        if (CurrentDistance < DistanceToFollow)
                        {
                            // Chase and flee run only inside DistanceToFollow. Outside it,
                            // runSpeed keeps whatever it was last set to.
                            if (BehaviourType == BotAggressiveness.Aggressive)
                            {
                                runSpeed = MoveSpeed;
                                // A fish turns toward the player only when the horizontal gap |dx|
                                // + |dz| exceeds 5. For example, dx 3 and dz 3 give 6, so it
                                // turns. With a vertical gap over 1 it is pushed up or down;
                                // otherwise it faces the player again once beyond twice
                                // DistanceToAttack.
                                if (Type == BotType.Fish)
                                {
                                    if (Mathf.Abs(transform.position.x - playerTransform.position.x) +
                                        Mathf.Abs(transform.position.z - playerTransform.position.z) > 5f)
                                    {
                                        transform.rotation = Quaternion.LookRotation(
                                            GameController.Instance.pltr.position - transform.position,
                                            Vector3.up);
                                        turnSpeed = 0f;
                                    }

                                    if (Mathf.Abs(transform.position.y - playerTransform.position.y) > 1f)
                                    {
                                        if (transform.position.y > playerTransform.position.y)
                                        {
                                            rb.AddForce(new Vector3(0f,
                                                -5f * Time.deltaTime,
                                                0f));
                                        }
                                        else
                                        {
                                            rb.AddForce(new Vector3(0f,
                                                5f * Time.deltaTime,
                                                0f));
                                        }
                                    }
                                    else if (CurrentDistance > DistanceToAttack * 2f)
                                    {
                                        transform.rotation = Quaternion.LookRotation(
                                            GameController.Instance.pltr.position - transform.position,
                                            Vector3.up);
                                    }
                                }
                                else
                                {
                                    transform.rotation = Quaternion.LookRotation(
                                        GameController.Instance.pltr.position - transform.position,
                                        Vector3.up);
                                }

                                // Keeps only the yaw so the bot never pitches when the player
                                // stands higher or lower; heading keeps it for later turns.
                                heading = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0f,
                                    heading.eulerAngles.y, 0f));

                                // Attack cooldown. While it runs, canAttack is forced false.
                                attackTimer = attackTimer > 0 ? attackTimer - Time.deltaTime : 0;
                                if (attackTimer == 0)
                                {
                                    // A shooter may fire only within DistanceToAttack. If it saw
                                    // the player in the last 8 seconds it walks on for 2 seconds
                                    // with wtmr set, which suspends this whole chase block
                                    // meanwhile.
                                    if (canShoot) // стрелок
                                    {
                                        if (CurrentDistance < DistanceToAttack)
                                        {
                                            canAttack = true;
                                        }
                                        else if (lastSeenPlayer > 0)
                                        {
                                            wtmr = 2.0f;
                                            turnSpeed = 1f;
                                            heading = transform.rotation;
                                            transform.rotation = Quaternion.Euler(new Vector3(0f,
                                                heading.eulerAngles.y, 0f));
                                            ChangeState(BotState.Walk);
                                        }
                                        else
                                        {
                                            canAttack = false;
                                        }
                                    }
                                    else
                                    {
                                        canAttack = true;
                                    }
                                }
                                else
                                {
                                    canAttack = false;
                                }

                                // CanAttack rechecks line of sight for shooters and range for
                                // melee bots before any damage is dealt.
                                if (canAttack)
                                {
                                    // On success the cooldown restarts at AttackTime. A melee hit
                                    // always lands, while a shot lands with probability
                                    // ChanceToAttack.
                                    if (CanAttack())
                                    {
                                        PlaySound(BotSounds.Attack);
                                        ChangeState(BotState.Attack);
                                        canAttack = false;
                                        attackTimer = AttackTime;
                                        // The shooter turns to face the player, keeping only yaw,
                                        // before the muzzle particles show.
                                        if (canShoot) // стрелок
                                        {
                                            transform.rotation =
                                                Quaternion.Euler(new Vector3(0f, heading.eulerAngles.y, 0f));
                                            transform.rotation = Quaternion.LookRotation(
                                                GameController.Instance.pltr.position - transform.position,
                                                Vector3.up);
                                            heading = transform.rotation;
                                            transform.rotation =
                                                Quaternion.Euler(new Vector3(0f, heading.eulerAngles.y, 0f));
                                            StartCoroutine(ParticleShoot());
                                            if (Random.Range(0, 100) < ChanceToAttack)
                                            {
                                                GameController.Instance.playerData.ChangeHealth(-Damage, true, true,
                                                    "enemy");
                                            }
                                        }
                                        else
                                        {
                                            GameController.Instance.playerData.ChangeHealth(-Damage, true, true,
                                                "enemy");
                                        }
                                    }
                                    else
                                    {
                                        // A failed check sends an attacking or idle bot back to
                                        // walking.
                                        if (State == BotState.Attack || State == BotState.Idle)
                                        {
                                            ChangeState(BotState.Walk);
                                        }
                                    }
                                }

                                // Inside half the attack range a melee bot stops and a shooter
                                // slows to half speed. With DistanceToAttack 2.2 this applies
                                // under 1.1.
                                if (CurrentDistance < DistanceToAttack * 0.5f)
                                {
                                    if (canShoot)
                                    {
                                        runSpeed = MoveSpeed * 0.5f;
                                    }
                                    else
                                    {
                                        runSpeed = 0f;
                                    }
                                }
                                else
                                {
                                    runSpeed = MoveSpeed;
                                }
                            }
                            else if (CurrentDistance < DistanceToFollow && BehaviourType == BotAggressiveness.Flee)
                            {
                                // Flee: the bot faces the player, stores that heading, then turns
                                // 180 degrees to run straight away at MoveSpeed.
                                transform.rotation = Quaternion.Euler(new Vector3(0f,
                                    heading.eulerAngles.y, 0f));
                                transform.rotation = Quaternion.LookRotation(
                                    GameController.Instance.pltr.position - transform.position,
                                    Vector3.up);
                                heading = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0f,
                                    heading.eulerAngles.y + 180f, 0f));
                                runSpeed = MoveSpeed;
                            }
                            else
                            {
                                runSpeed = MoveSpeed;
                            }
                        }

                        // Checked only while wtmr is zero. A fish cannot rise above WaterHeight,
                        // and a land bot more than 2.5 below it is destroyed.
                        if (Type == BotType.Fish)
                        {
                            if (transform.position.y > WaterHeight)
                            {
                                transform.position =
                                    new Vector3(transform.position.x, WaterHeight, transform.position.z);
                            }
                        }
                        else if (transform.position.y < WaterHeight - 2.5f)
                        {
                            if (BotSpawnPoint.allBots.Contains(gameObject))
                            {
                                BotSpawnPoint.allBots.Remove(gameObject);
                            }

                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    // Saves the heading at the moment of death; DelayedDestroy writes it back into
                    // heading every frame.
                    rotationOnDeath = heading;
                    // Death clears isAlive, so it runs only once.
                    Death();
                }
            }
            else
            {
                // Once deadTimer reaches zero inside DelayedDestroy, Disappear has been called and
                // this branch stops calling it.
                if (deadTimer > 0f)
                {
                    DelayedDestroy();
                }
            }
        }
    }

    /// <summary>
    /// A shooter casts a ray from 0.6 above its position toward the player, as long as the
    /// distance. Any hit on the layers in mask 65536 blocks the shot, and a clear ray refreshes
    /// lastSeenPlayer to 8. A melee bot only needs to be within DistanceToAttack.
    /// </summary>
    protected virtual bool CanAttack()
    {
        if (canShoot)
        {
            var playerDir = GameController.Instance.pltr.position - transform.position;
            var visionRay = new Ray(transform.position + Vector3.up * 0.6f, playerDir);
            Debug.DrawRay(visionRay.origin, visionRay.direction, Color.white, visionRay.direction.magnitude);
            if (Physics.Raycast(visionRay, out var hit, playerDir.magnitude, 65536))
            {
                return false;
            }
            else
            {
                lastSeenPlayer = 8f;
                return true;
            }
        }
        else
        {
            return CurrentDistance < DistanceToAttack;
        }
    }

    /// <summary>
    /// Shows every attack particle object for 0.2 seconds, then hides them again.
    /// </summary>
    private IEnumerator ParticleShoot()
    {
        for (int i = 0; i < particleWhileAttack.Length; i++)
        {
            particleWhileAttack[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < particleWhileAttack.Length; i++)
        {
            particleWhileAttack[i].SetActive(false);
        }
    }


    /// <summary>
    /// A sound that is already playing is restarted from the beginning. An unknown clip or a null
    /// source does nothing.
    /// </summary>
    private void PlaySound(BotSounds clip)
    {
        AudioSource audiosrc = null;
        if (clip == BotSounds.Attack)
        {
            audiosrc = soundAttack;
        }
        else if (clip == BotSounds.GetHit)
        {
            audiosrc = soundGetHit;
        }
        else if (clip == BotSounds.Death)
        {
            audiosrc = soundDeath;
        }

        if (audiosrc == null)
        {
            return;
        }

        if (audiosrc.isPlaying)
        {
            audiosrc.Stop();
        }

        audiosrc.Play();
    }

    private void Death()
    {
        // The shared resource health bar is hidden by passing -1, after which rewards and the
        // analytics kill event, with Type's integer value plus one, are sent.
        if (GetComponent<SkillObject>())
            GetComponent<SkillObject>().Destroy();
        GameController.Instance.healthBarForResources.SetValue(-1, Color.red, isElite);
        isAlive = false;
        GameController.Instance.GimmeMoney(Scores);
        GameController.Instance.playerData.PlayerXPAdd(Experience);
        AnalyticsPack.Analytics.Instance.events.survival.KillUnit((int) Type + 1);
        GetComponent<LootItem>().enabled = true;
        // The collider grows by 1.2. An upright capsule (axis 1, Y) is laid along Z and lowered by
        // its new radius so the corpse lies flat. For example, radius 0.5 becomes 0.6 and the
        // center drops 0.6.
        GetComponent<CapsuleCollider>().radius *= 1.2f;
        GetComponent<CapsuleCollider>().height *= 1.2f;
        if (GetComponent<CapsuleCollider>().direction == 1)
        {
            GetComponent<CapsuleCollider>().direction = 2;
            Vector3 cen = GetComponent<CapsuleCollider>().center;
            cen.y -= GetComponent<CapsuleCollider>().radius;
            GetComponent<CapsuleCollider>().center = cen;
        }

        // The death marker is parented one unit above the bot so it moves and is destroyed with
        // the corpse.
        var holder = new GameObject();
        holder.transform.SetParent(transform);
        holder.transform.localPosition = new Vector3(0f, 1f, 0f);
        Instantiate(GameController.Instance.deathArrowPrefab, holder.transform);
        // Gravity is enabled so the corpse falls to the ground.
        GetComponent<Rigidbody>().useGravity = true;
        State = BotState.Death;
        if (hasSound)
        {
            PlaySound(BotSounds.Death);
        }

        PlayAnimation("death");
    }

    /// <summary>
    /// Callers must set State first, because the Animator path reads the field rather than the
    /// name.
    /// </summary>
    public void PlayAnimation(string name)
    {
        if (WithAnimation)
        {
            if (IsAnimation)
            {
                // The legacy path crossfades to the named clip, or logs an error if the clip is
                // missing.
                if (animationbot[name])
                {
                    animationbot.CrossFade(name);
                }
                else
                {
                    Debug.LogError("А ну быстро запилил мне анимацию " + name + " на " + this.name + " боте!");
                }
            }
            else
            {
                animatorbot.SetInteger("State", (int) State);

                // Speed is 0.5 for walk and 1 for run, and 0 for idle, attack and death. An
                // unknown name only sets State.
                switch (name)
                {
                    case "walk":
                        animatorbot.SetFloat("Speed", 0.5f);
                        break;
                    case "run":
                        animatorbot.SetFloat("Speed", 1.0f);
                        break;
                    case "idle":
                        animatorbot.SetFloat("Speed", 0f);
                        break;
                    case "attack":
                        animatorbot.SetFloat("Speed", 0f);
                        break;
                    case "death":
                        animatorbot.SetFloat("Speed", 0f);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Health is clamped at zero, and true is returned whenever it ends at zero, including further
    /// hits on a bot already at zero. The bar shows the remaining fraction, for example 7 of 10 as
    /// 0.7.
    /// </summary>
    public bool GetHit(float dmg)
    {
        bool killed = false;

        HealthCurrent -= dmg;
        if (HealthCurrent <= 0f)
        {
            HealthCurrent = 0f;
            killed = true;
        }

        GameController.Instance.healthBarForResources.SetValue(HealthCurrent / HealthMax, Color.red, isElite);
        PlaySound(BotSounds.GetHit);
        // A hit from beyond follow range widens that range so the bot comes after the shooter.
        if (CurrentDistance > DistanceToFollow)
        {
            StartCoroutine(Follow());
        }

        return killed;
    }

    /// <summary>
    /// Widens DistanceToFollow to twice the current distance for 20 seconds, then restores it. For
    /// example, a hit at 80 allows a chase up to 160.
    /// </summary>
    IEnumerator Follow()
    {
        print("startFollow");
        float saved = DistanceToFollow;
        DistanceToFollow = CurrentDistance * 2;
        yield return new WaitForSeconds(20f);
        DistanceToFollow = saved;
    }

    private void DelayedDestroy()
    {
        // Sleeping the body every frame keeps the corpse still, and heading is held at its death
        // value.
        rb.Sleep();
        heading = rotationOnDeath;
        deadTimer -= Time.deltaTime;
        if (Vector3.Distance(transform.position, GameController.Instance.pltr.position) > 100)
        {
            deadTimer = 0;
        }

        if (deadTimer <= 0)
        {
            Disappear();
        }
    }

    /// <summary>
    /// The bot leaves the spawn list first, then sinks before it is destroyed.
    /// </summary>
    public void Disappear()
    {
        if (BotSpawnPoint.allBots.Contains(gameObject))
        {
            BotSpawnPoint.allBots.Remove(gameObject);
        }

        StartCoroutine(LateDisappear());
    }

    IEnumerator LateDisappear()
    {
        // Kinematic so physics does not fight the scripted sinking. Fifty steps of 0.02 units
        // every 0.03 seconds lower it one unit over about 1.5 seconds.
        GetComponent<Rigidbody>().isKinematic = true;
        for (var i = 0; i < 50; i++)
        {
            transform.position += Vector3.down * 1 / 50;
            yield return new WaitForSeconds(0.03f);
        }

        Destroy(gameObject);
    }


    private void OnTriggerEnter(Collider col)
    {
        // Applies only to a living bot that cannot swim and only for triggers other than the
        // player.
        if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0)
        {
            // Water turns a non-fish bot straight back and suspends wandering and chasing for 5
            // seconds.
            if (col.gameObject.layer == LayerMask.NameToLayer("Water") && Type != BotType.Fish)
            {
                wtmr = 5f;
                turnSpeed = 0;
                heading = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0f,
                    heading.eulerAngles.y + 180f, 0f));
            }
            else if (WithAnimation == false && Type != default(BotType))
            {
                // Any other trigger turns a bot that has no animation and is not the default Type
                // by 180 degrees plus -50 to 49. Wandering and chasing pause for 10 seconds.
                wtmr = 10f;
                turnSpeed = 0;
                heading = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0f,
                    heading.eulerAngles.y + 180f + Random.Range(-50, 50), 0f));
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0)
        {
            // Fish and bots that can move in water never start the border timer, so they are never
            // removed this way.
            if (col.tag == "botBorder" && Type != BotType.Fish)
            {
                // Leaving the border trigger starts the out-of-border timer.
                outOfBorderTimer = Time.deltaTime;
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // wtmr == 0 stops a second collision from re-turning a bot that is already mid-turn. The
        // turn away pauses logic for 3 seconds.
        if (!canMoveInWater && WithAnimation == false && Type != default(BotType) && wtmr == 0)
        {
            wtmr = 3f;
            turnSpeed = 0;
            heading = transform.rotation;
            transform.rotation = Quaternion.Euler(new Vector3(0f,
                heading.eulerAngles.y + 180f + Random.Range(-50, 50), 0f));
        }
    }

    /// <summary>
    /// Clearing isAlive sends Update into the corpse branch, so DelayedDestroy runs without Death's
    /// rewards or loot.
    /// </summary>
    public void SetActive(bool on)
    {
        isAlive = on;
    }

    /// <summary>
    /// Lets a parent spawn point drop this bot from its own bookkeeping.
    /// </summary>
    private void OnDestroy()
    {
        var parent = GetComponentInParent<BotSpawnPoint>();
        if (parent != null)
        {
            parent.RemoveBot(gameObject);
        }
    }
}
