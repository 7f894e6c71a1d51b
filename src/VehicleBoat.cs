/*
 * Pushes the boat along its forward axis and turns it about its up axis from Vehicle's movement.
 * Input within 0.3 of zero is ignored.
 */
using UnityEngine;

public class VehicleBoat : Vehicle
{
	void FixedUpdate ()
	{
		if (inVehicle)
		{
			if (Mathf.Abs(movement.y) > 0.3f)
			{
				rbVehicle.AddForce(transform.forward * speed * movement.y);
			}

			if (Mathf.Abs(movement.x) > 0.3f)
			{
				rbVehicle.AddTorque(transform.up * speedRot * movement.x);
			}
		}
	}
}
