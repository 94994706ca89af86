/*
 * Passes a trigger hit by the PlayerFPS-tagged object on to the root object's Enemy2.GetAnimal.
 */
using UnityEngine;

public class Damage : MonoBehaviour {

	public GameObject rootObject;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag=="PlayerFPS")
		{
			rootObject.GetComponent<Enemy2>().GetAnimal();
		}
	}
}
