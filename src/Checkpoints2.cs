/*
 * Pays the player an amount from a fixed table each time a child checkpoint reports a hit, across
 * two laps of the same children. When the first lap is done, all children are reactivated after
 * 2.5 seconds. At twice the child count, completion is reported to the GameController on the
 * object tagged MAIN.
 */
using UnityEngine;

public class Checkpoints2 : MonoBehaviour {

	private Transform[] checkpoints;
	private GameObject main;
	private GameController gameCtrl;
	private int	checkpointsCount;
	int currentCheckpointNum;
	int[] prizeMoney = {100, 200, 250, 500, 750, 900, 1000, 1250, 
											1500, 1750, 2000, 2250, 2500, 2750, 3000, 3250, 
												3500, 3750, 4000, 4250, 4500, 4750, 5000, 5250,
													5500, 5750, 6000, 10000};
	
	void Awake()
	{
		main  = GameObject.FindGameObjectWithTag ("MAIN");
		gameCtrl = main.GetComponent<GameController> ();
    }


    // Use this for initialization
    void Start () {
		checkpoints = new Transform[transform.childCount];
		int count = 0;	
		foreach (Transform child in transform){
			checkpoints[count++] = child;
		}
		checkpointsCount = count;
	}

	public void CheckpointTriggered(){
		// The index runs on through both laps; with 10 children, the second lap pays entries 10 to
		// 19. The table has 28 entries, so two laps fit at most 14 children.
		int prize = prizeMoney [currentCheckpointNum++];
		gameCtrl.PlayerReward(prize);

		if(currentCheckpointNum == checkpointsCount){
			Invoke("SecondLap", 2.5f);
		}
		else if (currentCheckpointNum == checkpointsCount*2) {
			gameCtrl.PlayerTakeAllCheckpoints();
		}
	}

	void  SecondLap(){
		foreach (Transform t in checkpoints) {
			t.gameObject.SetActive(true);
		}
	}
}
