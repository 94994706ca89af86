using UnityEngine;

public class Tachometr : MonoBehaviour
{
	public float currentRPM;
	public SpriteRenderer image;
	public float topRPM = 8000f;
	public int minAnglePointer = -90;
	public int maxAnglePointer = 180;
	private Transform car;

	void Start ()
	{
		image = GetComponent<SpriteRenderer>();
		car = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>().playerCar.transform;
	}
	

	void Update ()
	{
		// Current RPM / max RPM
		float relative = currentRPM / topRPM;
		
		float anglePointer;
		
		// В случае отрицательной скорости, результат необходимо умножить на -1, т.к. стрелка спидометра
		// должна быть направлена влево при движении задом.
		if(currentRPM >= 0)
		{
			// E.g. 4000 of 8000 RPM gives Lerp(-90, 180, 0.5) = 45, drawn as -45 on z. Above
			// topRPM the pointer stays at 180.
			anglePointer = Mathf.Lerp(minAnglePointer, maxAnglePointer, relative);
		}
		else
		{
			anglePointer = Mathf.Lerp(minAnglePointer, maxAnglePointer, -relative);
		}
		
		// Поворачиваем стрелку
		image.transform.localRotation = Quaternion.Euler(0, 0, -anglePointer);
	}

	void SetCurrentRpm(float _currentRPM)
	{
		currentRPM = _currentRPM;
	}
}
