/*
 * Passes UI button presses to the CarLights component on the player car, which is read from a
 * GameController on this same object.
 */
using UnityEngine;

public class CarButtons : MonoBehaviour {
	GameObject curCar;


	void Start(){
		// The car is cached once here, so a later change to playerCar is not seen by these
		// buttons.
		curCar = GetComponent<GameController>().playerCar;
	}

	public void OnBtnOnLeftLight(){
		curCar.GetComponent<CarLights>().OnLeftLight();
	}

	public void OnBtnOnRightLight(){
		curCar.GetComponent<CarLights>().OnRightLight();
	}

	public void OnBtnEmergencyLight(){
		curCar.GetComponent<CarLights>().EmergencyLight();
	}

	public void OnBtnOffLeftRightLight(){
		curCar.GetComponent<CarLights>().OffLeftRightLight();
	}

	public void OnBtnFrontLight(){
		curCar.GetComponent<CarLights>().FrontLight();
	}

	public void OnBtnHorn(){
		curCar.GetComponent<CarLights>().Horn();
	}
}
