using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;

public class VehicleAirplane : MonoBehaviour
{
    public float timer;
    public bool inAirplane = false;
    public bool inAir;
    public float speed;
    public float speedRot;
    public Transform wheel;
    Rigidbody rb;
    public Transform playerPlace;

    Transform playerTransform;
    GameObject btn;
    // Устанавливаем положение игрока при выходе
    public void SetInCarFalse()
    {
        timer = 5;
        inAirplane = false;
        playerTransform.GetComponent<Rigidbody>().useGravity = true;
        playerTransform.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
        playerTransform.GetComponent<CharacterController>().enabled = true;
        btn.transform.localScale = new Vector3(0, 0, 0);

        // Pitch and roll are dropped so the player stands upright after leaving.
        playerTransform.rotation = Quaternion.Euler(0f, playerTransform.rotation.eulerAngles.y, 0f);
    }

    // Use this for initialization
    float lerpSpeed;
    void Awake()
    {
        lerpSpeed = Vehicle.LERP_SPEED;
        btn = GameObject.Find("ButtonExitFromVehicle");
        playerTransform = GameObject.Find("FPSController").transform;
        rb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Boards only once the exit cooldown has run out; Update clamps timer to exactly 0.
        if (col.CompareTag("Player") && timer == 0)
        {
            inAirplane = true;
            playerTransform.GetComponent<CharacterController>().enabled = false;
            playerTransform.GetComponent<AudioSource>().enabled = false;
            playerTransform.GetComponent<Rigidbody>().useGravity = false;
            playerTransform.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
            // The exit button is shown and hidden by scale rather than SetActive, so Find in Awake
            // can still locate it.
            btn.transform.localScale = new Vector3(1, 1, 1);
            playerTransform.rotation = Quaternion.Euler(playerTransform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, playerTransform.rotation.eulerAngles.z);
        }
    }


    /// <summary>
    /// throttle and yaw are reset to 0 every step and nothing here sets them, so the branches that
    /// test them never run as written.
    /// </summary>
    float h, v, throttle, boost, yaw = 0;

    void FixedUpdate()
    {
        h = CrossPlatformInputManager.GetAxis("Horizontal");// поворот по оси Y
        v = CrossPlatformInputManager.GetAxis("Vertical"); // поворот по OZ
        throttle = 0;
        yaw = 0;


        // Grounded when a ray of length 1 from the wheel hits something below it.
        if (Physics.Raycast(wheel.position, -wheel.up, 1))
        {
            inAir = false;
        }
        else
        {
            inAir = true;
        }
        if (inAirplane) //Так будет только если игрок уже в самолёте
        {

            if (inAir)
            { //если игрок в воздухе
                rb.drag = 3; //устанавливается сопротивление
                if (Mathf.Abs(v) > 0.1f)
                { //указываем, что если "v" больше 0.1, то...
                    // Pitch at 0.75 of speedRot, e.g. speedRot 14, v 1, step 0.02 gives 0.21
                    // degrees.
                    transform.Rotate(speedRot * v * 0.75f * Time.fixedDeltaTime, 0f, 0f);
                }
                if (Mathf.Abs(h) > 0.1f)
                {//указываем, что если "h" больше 0.1, то...
                    // Roll is twice speedRot and negated so right input banks right.
                    transform.Rotate(0, 0, (speedRot * h * -2f) * Time.fixedDeltaTime);
                }
                if (Mathf.Abs(yaw) > 0.1f)
                {//указываем, что если "yaw" больше 0.1, то...
                    transform.Rotate(0, speedRot * yaw * 0.8f * Time.fixedDeltaTime, 0f);
                }
                if (Mathf.Abs(throttle) > 0.1f)
                {
                    boost += Time.fixedDeltaTime; //Например, представьте, что игрок кинула набирать скорость
                    // boost is capped at 5, so the thrust term speed*boost/5 never exceeds speed.
                    if (boost > 5f)
                    { //Если значение больше 5 - то она становится равной 5, чтобы не была больше той cкорости которая по-дефолту в этом скрипте
                        boost = 5f;
                    }
                    rb.AddForce(transform.up * boost / 4.5f);

                    transform.Rotate(speedRot * -0.011f * Time.fixedDeltaTime, 0f, 0f);
                }
                else
                {
                    // Boost decays four times slower than it builds: 5 s up, 20 s down.
                    boost -= Time.fixedDeltaTime * 0.25f;
                    if (boost < 0f)
                    {
                        boost = 0f;
                    }
                }
                // Constant half-speed push keeps the plane moving forward while airborne.
                rb.AddForce(transform.forward * speed * 0.5f); // заставляем Rigidbody ехать вперед
                rb.AddForce(transform.forward * speed * boost / 5f);
            }
            else
            {
                rb.drag = 2.5f; // устанавливаем сопротивление если на земле
                if (Mathf.Abs(v) > 0.1f)
                { //делаем CHECK на кнопку(тут "v") с которой мы будем взаимодейсоватся на самолёте
                    rb.AddTorque(transform.right * speedRot * v * 0.002f); // добавляем силу для разворота
                }
                if (Mathf.Abs(h) > 0.1f)
                { //делаем CHECK на кнопку(тут "h") с которой мы будем взаимодейсоватся на самолёте
                    // Ground turning scales with squared speed, so a stopped plane cannot turn.
                    transform.Rotate(0f, speedRot * h * 0.04f * rb.velocity.sqrMagnitude * Time.fixedDeltaTime, 0f);
                }
                if (Mathf.Abs(throttle) > 0.1f)
                {
                    boost += Time.fixedDeltaTime; //Например, представьте, что игрок кинула набирать скорость
                    if (boost > 5f)
                    { //Если значение больше 5 - то она становится равной 5, чтобы не была больше той cкорости которая по-дефолту в этом скрипте
                        boost = 5f;
                    }
                    // Lift grows with squared speed, so it takes off only once fast enough.
                    rb.AddForce(transform.up * rb.velocity.sqrMagnitude * 0.15f * throttle);
                    rb.AddTorque(transform.right * speedRot * -0.07f);
                }
                else
                {
                    boost -= Time.fixedDeltaTime * 0.25f;
                    if (boost < 0f)
                    {
                        boost = 0f;
                    }
                }

                rb.AddForce(transform.forward * speed * boost / 5f); // заставляем объект двигаться "вперёд"
            }
        }
    }

    void Update()
    {
        if (timer > 0)
        {
            timer = timer - Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
        if (inAirplane)
        {
            // Time.time grows without bound, so the lerp factor soon passes 1 and snaps to the
            // seat.
            playerTransform.rotation = Quaternion.Lerp(playerTransform.rotation, playerPlace.rotation, Time.time * lerpSpeed); //Так мы просто ставим игрока на сидения
            playerTransform.position = playerPlace.position;
        }
    }
}
