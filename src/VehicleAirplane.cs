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

    Vector3 vdown = new Vector3(0, -1, 0);
    Transform pltr;
    GameObject btn;
    // Устанавливаем положение игрока при выходе
    public void SetInCarFalse()
    {
        timer = 5;
        inAirplane = false;
        pltr.GetComponent<Rigidbody>().useGravity = true;
        pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
        pltr.GetComponent<CharacterController>().enabled = true;
        btn.transform.localScale = new Vector3(0, 0, 0);

        // Pitch and roll are dropped so the player stands upright after leaving.
        pltr.rotation = Quaternion.Euler(0f, pltr.rotation.eulerAngles.y, 0f);
    }

    // Use this for initialization
    float lerpSpeed;
    void Awake()
    {
        lerpSpeed = 0.0025f;
        btn = GameObject.Find("ButtonExitFromVehicle");
        pltr = GameObject.Find("FPSController").transform;
        rb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Boards only once the exit cooldown has run out; Update clamps timer to exactly 0.
        if (col.CompareTag("Player") && timer == 0)
        {
            inAirplane = true;
            pltr.GetComponent<CharacterController>().enabled = false;
            pltr.GetComponent<AudioSource>().enabled = false;
            pltr.GetComponent<Rigidbody>().useGravity = false;
            pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
            // The exit button is shown and hidden by scale rather than SetActive, so Find in Awake
            // can still locate it.
            btn.transform.localScale = new Vector3(1, 1, 1);
            pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
        }
    }


    /// <summary>
    /// acc and qe are reset to 0 every step and nothing here sets them, so the branches that test
    /// them never run as written.
    /// </summary>
    float h, v, acc, acct, accc, qe = 0;

    void FixedUpdate()
    {
        h = CrossPlatformInputManager.GetAxis("Horizontal");// поворот по оси Y
        v = CrossPlatformInputManager.GetAxis("Vertical"); // поворот по OZ
        acc = 0;
        qe = 0;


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
                if (Mathf.Abs(qe) > 0.1f)
                {//указываем, что если "qe" больше 0.1, то...
                    transform.Rotate(0, speedRot * qe * 0.8f * Time.fixedDeltaTime, 0f);
                }
                if (Mathf.Abs(acc) > 0.1f)
                {
                    accc += Time.fixedDeltaTime; //Например, представьте, что игрок кинула набирать скорость
                    // accc is capped at 5, so the thrust term speed*accc/5 never exceeds speed.
                    if (accc > 5f)
                    { //Если значение больше 5 - то она становится равной 5, чтобы не была больше той cкорости которая по-дефолту в этом скрипте
                        accc = 5f;
                    }
                    rb.AddForce(transform.up * accc / 4.5f);

                    transform.Rotate(speedRot * -0.011f * Time.fixedDeltaTime, 0f, 0f);
                }
                else
                {
                    // Boost decays four times slower than it builds: 5 s up, 20 s down.
                    accc -= Time.fixedDeltaTime * 0.25f;
                    if (accc < 0f)
                    {
                        accc = 0f;
                    }
                }
                // Constant half-speed push keeps the plane moving forward while airborne.
                rb.AddForce(transform.forward * speed * 0.5f); // заставляем Rigidbody ехать вперед
                rb.AddForce(transform.forward * speed * accc / 5f);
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
                if (Mathf.Abs(acc) > 0.1f)
                {
                    accc += Time.fixedDeltaTime; //Например, представьте, что игрок кинула набирать скорость
                    if (accc > 5f)
                    { //Если значение больше 5 - то она становится равной 5, чтобы не была больше той cкорости которая по-дефолту в этом скрипте
                        accc = 5f;
                    }
                    // Lift grows with squared speed, so it takes off only once fast enough.
                    rb.AddForce(transform.up * rb.velocity.sqrMagnitude * 0.15f * acc);
                    rb.AddTorque(transform.right * speedRot * -0.07f);
                }
                else
                {
                    accc -= Time.fixedDeltaTime * 0.25f;
                    if (accc < 0f)
                    {
                        accc = 0f;
                    }
                }

                rb.AddForce(transform.forward * speed * accc / 5f); // заставляем объект двигаться "вперёд"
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
            pltr.rotation = Quaternion.Lerp(pltr.rotation, playerPlace.rotation, Time.time * lerpSpeed); //Так мы просто ставим игрока на сидения
            pltr.position = playerPlace.position;
        }
    }
}
