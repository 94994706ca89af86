/*
 * Finish-screen button that stays hidden until SetState shows and labels it. A click unpauses
 * audio, resets the time scale to 1 and loads the "preview" scene. Restart also opens the pause
 * screen one second later.
 */
using UnityEngine;

public enum State { NextLevel, Restart }

public class ButtonFinish : Button1
{

    private Transform pausedT;

    void Awake()
    {
        GetComponent<GUIText>().enabled = false;
        InitGO();
    }



    void InitGO()
    {
        try
        {
            // With no object named Paused, Find returns null, so reading transform throws; the
            // catch leaves pausedT null, which ShowPause checks.
            pausedT = GameObject.Find("Paused").transform;

        }
        catch
        {
            Debug.LogWarning("GameObject Paused not found. This is NO GOOD !");
        }


    }

    public override void ButtonClick()
    {
        AudioListener.pause = false;
        Time.timeScale = 1f;
        Application.LoadLevel("preview");
    }


    public void SetState(State state)
    {
        GetComponent<GUIText>().enabled = true;
        if (state == State.NextLevel)
            GetComponent<GUIText>().text = "Next Level";

        if (state == State.Restart)
        {
            GetComponent<GUIText>().text = "Restart Level";
            Invoke("ShowPause",1f);
        }
    }

    void ShowPause()
    {
        if (pausedT)
            pausedT.gameObject.GetComponent<Paused>().SetPause();
    }
}
