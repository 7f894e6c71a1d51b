/*
 * A bot health bar component with no fields or behaviour.
 */
using UnityEngine;

public class BotHealthBar : MonoBehaviour
{
}
