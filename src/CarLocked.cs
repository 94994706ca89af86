/*
 * Inspector data for one car: its locked flag and its price.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour {
	public bool carLocked;
	public int carPrice;
}
