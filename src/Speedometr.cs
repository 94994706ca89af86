/*
 * Turns a speedometer needle. Every third frame it measures the car's speed from its Rigidbody
 * velocity, and on each frame it sets the needle angle between minAnglePointer and maxAnglePointer
 * in proportion to speed over topSpeed.
 */
using UnityEngine;

public class Speedometr : MonoBehaviour
{
    public float currentSpeed;
    public SpriteRenderer image;
	public float topSpeed = 150f;
	public int minAnglePointer = -90;
	public int maxAnglePointer = 180;
	private int showSpeedCounter;
	private Transform car;

	void Start ()
	{
		image = GetComponent<SpriteRenderer>();
		car = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>().playerCar.transform;
	}
	

	void Update ()
	{
        if ((showSpeedCounter += 1) > 2)
        {
            showSpeedCounter = 0;
            // The forward and sideways velocity components give the planar speed in m/s, and × 3.6
            // converts it to km/h, so 25 m/s gives 90. The value computed here is never negative.
            currentSpeed = new Vector2(
                Vector3.Dot(car.GetComponent<Rigidbody>().velocity, car.forward),
                Vector3.Dot(car.GetComponent<Rigidbody>().velocity, car.right)).magnitude * 3.6f;
        }

		// Curent speed / max speed
		float relative = currentSpeed / topSpeed;
		
		float anglePointer;
		
		// В случае отрицательной скорости, результат необходимо умножить на -1, т.к. стрелка спидометра
		// должна быть направлена влево при движении задом.
		if(currentSpeed >= 0)
		{
			// Example: 75 of 150 gives relative 0.5 and an angle of -90 + 0.5 × 270 = 45°. Lerp
			// clamps speeds above topSpeed to 180°.
			anglePointer = Mathf.Lerp(minAnglePointer, maxAnglePointer, relative);
		}
		else
		{
			anglePointer = Mathf.Lerp(minAnglePointer, maxAnglePointer, -relative);
		}
		
		// Поворачиваем стрелку
		image.transform.localRotation = Quaternion.Euler(0, 0, -anglePointer);
	}
}
