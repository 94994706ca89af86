/*
 * Enables the linked Enemy2 only while this object's renderer is visible to a camera.
 */
using UnityEngine;

public class RenderOptimizer : MonoBehaviour
{
	public Enemy2 enemy;

	void OnBecameVisible(){
		enemy.enabled = true;
	}

	void OnBecameInvisible(){
		enemy.enabled = false;
	}
}
