/*
 * Seats the player in a vehicle. Enter swaps the UI buttons, disables the player's gravity and
 * controllers, and snaps the player to the seat; Exit reverses this. While the player is inside,
 * Update merges the input axes into movement and re-pins the player to the seat, and subclasses
 * apply forces from movement. Start must run before Enter, because it caches the player and the
 * Rigidbody.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour
{
    /// <summary>
    /// VehicleAirplane reads this as its seat-rotation lerp factor.
    /// </summary>
    public const float LERP_SPEED = 0.0025f;

	[Header("References")]
    public GameObject enterButton;
    public GameObject exitButton;
    public Transform inVehiclePosition;

    [Tooltip("position on exit")]
    public Transform outVehiclePosition;

    [Header("Stats")]
    public bool inVehicle;
    public float speed = 8, speedRot = 14;

    protected Rigidbody rbVehicle;
    protected Transform player;
    protected Vector2 movement;
	/// <summary>
	/// Enter caches this and Exit reactivates it, so Exit depends on Enter having run first.
	/// </summary>
	private GameObject btnAttack;
    public virtual void Enter()
    {
        enterButton.SetActive(false);
        exitButton.SetActive(true);
        GameController.Instance.ShowJumpButton(false);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0f);

        inVehicle = true;
        SwitchCamera(inVehicle);
        // The button is looked up while it is still active, because GameObject.Find skips inactive
        // objects.
        btnAttack = GameObject.Find("ButtonAttack");
        btnAttack.SetActive(false);
        player.GetComponent<Rigidbody>().useGravity = false;

        player.GetComponent<CharacterController>().enabled = false;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;

        // Keeps the player's pitch and roll but turns them to face along the vehicle's yaw.
        player.rotation = Quaternion.Euler(player.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, player.rotation.eulerAngles.z);
        player.position = inVehiclePosition.position;

    }

    public virtual void Exit()
    {
        enterButton.SetActive(true);
        exitButton.SetActive(false);
        btnAttack.SetActive(true);
        GameController.Instance.ShowJumpButton(true);
        GameController.Instance.playerController.fps.UpdateCameraPosition(0f);

        inVehicle = false;
        SwitchCamera(inVehicle);

        player.GetComponent<Rigidbody>().useGravity = true;

        player.GetComponent<CharacterController>().enabled = true;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
    }
    public virtual void SetPlayerTransform()
    {
        player.position = inVehiclePosition.position;
    }
    /// <summary>
    /// Empty hook for subclasses, called with the new inVehicle state at the end of Enter and of
    /// Exit.
    /// </summary>
    public virtual void SwitchCamera(bool isOn)
    {

    }
    void Start()
    {
        player = GameController.Instance.pltr;
        rbVehicle = GetComponent<Rigidbody>();

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (inVehicle)
        {
            // Keyboard and on-screen axes are added together, so either source can drive the
            // vehicle.
            float v = Input.GetAxis("Vertical") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
			float h = Input.GetAxis("Horizontal") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
			movement = new Vector2(h, v);
            // The player is re-pinned every frame so they follow the moving seat.
            SetPlayerTransform();
        }
    }
}
