/*
 * Swims a fish straight along its local right axis at a fixed speed. When it leaves an 8-unit
 * radius around its start point, it turns roughly around once until it comes back inside.
 */
using UnityEngine;

public class BotSimpleFish : MonoBehaviour
{
    public float maxDistanceFromStartPoint = 40f;

    private Vector3 startPoint;
    private Vector3 direction;
    public float speed = 1;
    float distanceFromStartPoint;
    bool isFar;
    const int STEPS_DELAY = 5;
    int frameCounter;

    void Start()
    {
        startPoint = transform.position;
        direction = Vector3.forward;
        direction = Vector3.right;
        // Start overrides the inspector values of speed and range.
        speed = 1f;
        maxDistanceFromStartPoint = 8f;
    }

    void Update()
    {
        frameCounter++;
        // Distance is checked on every sixth frame, when the counter passes 5.
        if (frameCounter > STEPS_DELAY)
        {
            frameCounter = 0;
            distanceFromStartPoint = (transform.position - startPoint).magnitude;
            if (distanceFromStartPoint < maxDistanceFromStartPoint)
            {
                isFar = false;
            }
            else
            {
                // isFar makes the bot turn only once per exit, by 160 to 199 degrees.
                if (isFar == false)
                {
                    transform.Rotate(Vector3.up, Random.Range(160, 200));
                    isFar = true;
                }
            }
        }

        // Translate moves in local space, so the turn reverses the swim direction.
        transform.Translate(direction * speed * Time.deltaTime);
    }
}
