/*
 * Counts kills and score totals per animal type for the statistic panel, adding each kill's fixed
 * score to the overall score. Positive scores are sent to the leaderboard through Social2 when an
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
	/// <summary>
	/// One row per animal type, filled in the Inspector, where animalScore is the points per kill.
	/// </summary>
	[System.Serializable]
	public class AnimalClass
	{
		[SerializeField] public Animal animalType;
		[SerializeField] public int animalScore;
		[SerializeField] public int animalKillCount = 0;
		[SerializeField] public Text animalKillCountTxt;
		[SerializeField] public int animalScoreSum = 0;
		[SerializeField] public Text animalScoreSumTxt;
	}

	public int score;
	public Text scoreTxt;
	public AnimalClass[] animalEntity;

	private GameController gameCtrl;
	private GUIController2 guiCtrl;
	private Trial trial;

	void Awake()
	{
		gameCtrl = GetComponent<GameController>();
		guiCtrl	= GetComponent<GUIController2>();
		trial = GetComponent<Trial>();
	}

	void Start()
	{
		ShowScore();
		guiCtrl.statisticPanel.SetActive(false);
	}
	
	void ShowScore()
	{
		guiCtrl.score.text = "Score: " + score.ToString();
	}

	public void GetAnimal(Animal _animalType)
	{
		// Only the first matching row is updated. An unmatched type changes nothing, but the score
		// is still reported and redrawn.
		foreach(AnimalClass ac in animalEntity)
		{
			if(ac.animalType == _animalType)
			{
				ac.animalKillCount++;
				ac.animalKillCountTxt.text = ac.animalKillCount.ToString();
				ac.animalScoreSum += ac.animalScore;
				ac.animalScoreSumTxt.text = ac.animalScoreSum.ToString();
				score += ac.animalScore;
				scoreTxt.text = score.ToString();
				break;
			}
		}

		if(Social2.Instance)
		{
			if(score > 0)
			{
				Social2.Instance.ReportScore(score);
			}
		}

		// Writes to guiCtrl.score, a separate label from scoreTxt.
		ShowScore();
	}
}
