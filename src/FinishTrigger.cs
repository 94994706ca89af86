/*
 * Tracks checkpoints that must be passed in order. When a car collider enters the finish trigger
 * with all of them set, it sends RaceOver to the GUIController object found at start.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {

	public bool[] checkpoint;
	
	private Transform guiController;
	
	void Start()
	{
		InitGO();
	}

	private void InitGO()
	{
		try
		{
			guiController = GameObject.Find("GUIController").transform;
		}
		catch
		{
			Debug.LogWarning("GameObject GUIController not found. This is NO GOOD !");
		}
	}
	
	void OnTriggerEnter (Collider other)
	{		
		if (other.tag == "CarCollider")
		{
			if (AllCheckPointsChecked()) guiController.gameObject.SendMessage("RaceOver");
                    }	
	}
	
	private bool AllCheckPointsChecked()
	{
		int numberOfTrueCheckpoints = 0;
		foreach(bool check in checkpoint)
		{
			if (check) numberOfTrueCheckpoints++;
		}

		return numberOfTrueCheckpoints == checkpoint.Length;
	}
	
	public void SetCheckPointState(int _id)
	{
		if (_id == 0)
		{
			checkpoint[_id] = true;
		}
		else if (_id>0 && _id<checkpoint.Length)
		{
			// Checkpoint n counts only after n-1 is set, so passing 0 and then 2 leaves 2 unset.
			if (checkpoint[_id-1])
			{
				checkpoint[_id] = true;
	}
			else
			{
				return;
            }
		}
	}
}
