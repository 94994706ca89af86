/*
 * Makes a GUI element act as a touch button. Start adds an AudioSource with the click clip and
 * caches the element's screen rectangle. Update tests each new first touch against that rectangle.
 * A hit plays the sound, shrinks and recolours the GUIText, and calls the overridable ButtonClick.
 * After clickDelay seconds the saved size and colour come back.
 */
using UnityEngine;

public class Button1 : MonoBehaviour
{
    Rect rect;
    bool buttonPressed;
    int originFontSize;
    Color originFontColor;
    public float clickDelay = 0.5f;
    string clickSound= "click_letter";

    public virtual void Start()
    {
        this.gameObject.AddComponent<AudioSource>();
        this.GetComponent<AudioSource>().clip = Resources.Load(clickSound) as AudioClip;

        rect = GetComponent<GUIElement>().GetScreenRect();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(0);
                if (rect.Contains(touch.position))
                {
                    ButtonClickState();
                }
            }

        }
    }

    void ButtonClickState()
    {
        if (GetComponent<GUIText>() && !buttonPressed)
        {

            GetComponent<AudioSource>().Play();

            originFontSize = GetComponent<GUIText>().fontSize;
            GetComponent<GUIText>().fontSize = Mathf.RoundToInt(GetComponent<GUIText>().fontSize * 0.95f);

            originFontColor = GetComponent<GUIText>().color;
            GetComponent<GUIText>().color = new Color(255f, 0f, 0f);

            // The flag blocks repeat presses until RestoreButtonState clears it clickDelay seconds
            // later.
            buttonPressed = true;

            ButtonClick();
            Invoke("RestoreButtonState", clickDelay);
        }
    }

    void RestoreButtonState()
    {
        GetComponent<GUIText>().fontSize = originFontSize;
        GetComponent<GUIText>().color = originFontColor;
        buttonPressed = false;
    }

    public virtual void ButtonClick()
    {

    }
}
