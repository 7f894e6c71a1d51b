// Stand-in for Unity Standard Assets' FirstPersonController: walks by the input axes, a jump costs energy; no camera bob.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    // As in Standard Assets, the controller brings its footstep AudioSource (VehicleAirplane mutes it).
    [RequireComponent(typeof(AudioSource))]
    public class FirstPersonController : MonoBehaviour
    {
        public bool m_IsWalking;
        public bool m_UseHeadBob = true;
        public bool isMoving;
        public bool isTired;
        [SerializeField] private float m_WalkSpeed = 5f;
        [SerializeField] private float m_RunSpeed = 10f;

        private CharacterController m_CharacterController;
        private bool m_JumpHeld;

        private void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
        }

        private void Update()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            isMoving = h != 0f || v != 0f;
            // Walking is forced by the game (hypothermia) or by tiredness; otherwise the player runs.
            float speed = (m_IsWalking || isTired) ? m_WalkSpeed : m_RunSpeed;
            m_CharacterController.Move((transform.forward * v + transform.right * h) * speed * Time.deltaTime);

            // A press of "Jump" (the axis rising above 0) is one jump; PlayerController.OnJump takes its energy.
            bool jump = CrossPlatformInputManager.GetAxis("Jump") > 0f;
            if (jump && !m_JumpHeld)
            {
                SendMessage("OnJump");
            }
            m_JumpHeld = jump;
        }

        // The real one bobs the camera by speed; without a renderer there is nothing to place.
        public void UpdateCameraPosition(float speed)
        {
        }
    }
}
