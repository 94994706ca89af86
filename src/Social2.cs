/*
 * Scene-persistent singleton around Google Play Games. Init activates the platform and signs in.
 * Score reports, leaderboard, achievements and sign-out act only for an authenticated local user,
 * and the two UI calls start a sign-in first if needed.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class Social2 : MonoBehaviour 
{
	public Text txt;
    public static Social2 Instance { get; private set; }
	private string leaderboard = "YOUR_LEADERBOARD_ID";

    void Awake()
    {
        // A later copy destroys itself at once so that Instance keeps the first one.
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    void Start()
	{
	}

	/// <summary>
	/// Activate runs on every Init call, and signedIn runs only after a successful sign-in.
	/// </summary>
	public void Init(System.Action signedIn = null)
	{
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) => 
        {
			if (success && signedIn != null)
				signedIn();
		});
	}

	void LoadLevel()
	{

	}

	public void ReportScore(float score)
	{
		if (Social.localUser.authenticated) {
			// The float score is truncated to long, so 12.9 becomes 12, and the result callback
			// does nothing.
			PlayGamesPlatform.Instance.ReportScore((long)score,
				leaderboard, (bool success) => {
			});
		}
	}
	
	public void ReportProgress(int achievement)
	{
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ReportProgress("YOUR_ACHIEVEMENT_ID",
			100, (bool success) => {
				});
		}
	}
	
	public void ShowLeaderboard()
	{
		if(!Social.localUser.authenticated)
		{
			// Sign-in answers later: the board shows once it succeeds.
			Init(ShowLeaderboard);
			return;
		}
		
		PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
	}
	
	public void ShowAchievements()
	{
		if(!Social.localUser.authenticated)
		{
			// Same pattern as ShowLeaderboard: sign in, then call this method again.
			Init(ShowAchievements);
			return;
		}
		
		Social.ShowAchievementsUI();
	}

	public void SignOut()
	{
		if(Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.SignOut();
		}
	}
}
