using UnityEngine;

public class GameCarList : MonoBehaviour
{
	public Transform[] carList;
	private int currentCar;

//	Initializing private variables for car's position on play

	private Transform carStartPointT; //start position after level loaded
	private Transform autoCamT; //cam which follows the car

	void Awake ()  
	{
		//Initialize private Transforms
		InitGO();

//		Set carList as child of "Cars List" object
		currentCar = PlayerPrefs.GetInt ("SelectedCarIndex", 0); 

		carList = new Transform[transform.childCount];
		int i = 0;
		foreach (Transform child in transform)
		{
			carList[i] = child;

			// Only the child at the saved index is enabled; an index at or above childCount
			// enables none.
			if(i == currentCar) {
				carList[i].gameObject.SetActive(true);
			} else {
				carList[i].gameObject.SetActive(false);
			}

			i++;
		}

//		Setting the car in the level
		if(carStartPointT) {
			carList[currentCar].position = carStartPointT.position;
			carList[currentCar].rotation = carStartPointT.rotation;

			// The object tagged MAIN must carry a GameController.
			GameObject.FindGameObjectWithTag ("MAIN").GetComponent<GameController> ().SetPlayerCar (carList [currentCar]);
		}

		if(autoCamT) {
			autoCamT.gameObject.GetComponent<AutoCam>().SetTarget(carList[currentCar]);
		}
	}

	private void InitGO() {
		//  return the Transform component of game object with the name StartPoint
		try {
			// Find returns null when missing, so .transform throws; the catch leaves the field
			// null and Awake skips that step.
			carStartPointT = GameObject.Find("StartPoint").transform;
		} catch {
			Debug.LogWarning("GameObject StartPoint not found. This is NO GOOD !");
		}
		
		//  return the Transform component of game object with the name Camera
		try {
			autoCamT = GameObject.Find("Camera").transform;
		} catch {
			Debug.LogWarning("GameObject Multipurpose Camera Rig not found. This is NO GOOD !");
		}
	}

	private void LoadPlayerCar() {
		string playercarMd5 = null;
		string playercarString = null;
		string playerCarVerifyField = Utilities.playerCarVerifyField;
		
		if (PlayerPrefs.HasKey("playerCar")){
			currentCar = PlayerPrefs.GetInt("playerCar");
			playercarString = Utilities.Md5Sum(currentCar + string.Empty);
		}

		if (PlayerPrefs.HasKey(playerCarVerifyField)){
			playercarMd5 = PlayerPrefs.GetString(playerCarVerifyField);
		}
		
		// A missing or mismatched stored hash, or an index past the list, resets both keys to car
		// 0 so they match again.
		if(( playercarString!=null && !playercarString.Equals(playercarMd5) ) || currentCar >= carList.Length){
			currentCar = 0;
			PlayerPrefs.SetInt("playerCar", currentCar);
			PlayerPrefs.SetString(playerCarVerifyField, Utilities.Md5Sum(currentCar+string.Empty));
		}
	}
}
