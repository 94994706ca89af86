/*
 * Manages a car's paint choices, where each CarColorClass entry pairs a material, colour, button,
 * lock icon and lock state. On enable it restores the saved colour index from PlayerPrefs, paints
 * the car, tints the buttons and applies each entry's saved lock state. SetColor paints and saves
 * an entry only when it is Opened; otherwise it shows the garage's video or time dialog.
 * OpenedRewardColor and OpenedTimeColor then unlock and persist that entry.
 */
using UnityEngine;

/// <summary>
/// These values are stored as ints in PlayerPrefs, so Opened is 0, ClosedByAds 1 and ClosedByTime
/// 2.
/// </summary>
public enum ColorState { Opened = 0, ClosedByAds, ClosedByTime }

public class ColorSetting : MonoBehaviour
{

    public int carNum;
    public Cubemap cubemap;
    public Transform[] colorableParts;
    public CarColorClass[] carColorEntity;

    [Range(0, 1)]
    public float btnOpacity;

    int colorNum;
    Color carColor;
    Material carMaterial;

    [System.Serializable]
    public class CarColorClass
    {
        [SerializeField]
        public Color carColors;
        [SerializeField]
        public Material carMaterials;
        [SerializeField]
        public Transform colorBtns;
        [SerializeField]
        public ColorState colorState;
        [SerializeField]

        public GameObject color_lock;
    }

    void OnEnable()
    {
        // For carNum 3 the key is "CarColor3"; with nothing saved the index falls back to 0.
        colorNum = PlayerPrefs.GetInt("CarColor" + carNum, 0);
        carMaterial = carColorEntity[colorNum].carMaterials;
        carColor = carColorEntity[colorNum].carColors;
        PaintCar();
        SetColorButtons();


        for (int i = 0; i < carColorEntity.Length; i++)
        {
         // For carNum 2 and entry 5 the key is "ColorState_2_5"; -1 means nothing saved, which
         // keeps the state set in the inspector.
         int savedState=PlayerPrefs.GetInt("ColorState_" + carNum + "_" + i, -1);
            if(carColorEntity[i].color_lock!=null)
            {
                // The lock is hidden only for a stored Opened; an unsaved or other value shows it.
                if (savedState==(int)ColorState.Opened)
                {
                    carColorEntity[i].color_lock.SetActive(false);
                }
                else
                {
                    carColorEntity[i].color_lock.SetActive(true);
                }
            }

            if (savedState > -1)
                carColorEntity[i].colorState = (ColorState)savedState;    
            
        }


    }

    void PaintCar()
    {

        foreach (Transform colorablePart in colorableParts)
        {
            if (colorablePart.GetComponent<Renderer>())
            {
                colorablePart.GetComponent<Renderer>().material = carColorEntity[colorNum].carMaterials;
                colorablePart.GetComponent<Renderer>().material.SetColor("_CarColor", carColorEntity[colorNum].carColors);

                if (cubemap)
                    colorablePart.GetComponent<Renderer>().material.SetTexture("_Cubemap", cubemap);
            }
        }

    }

    void SetColorButtons()
    {
        for (int i = 0; i < carColorEntity.Length; i++)
        {
            if (carColorEntity[i].colorBtns)
            {
                Color color = carColorEntity[i].carColors;
                // Alpha comes from btnOpacity, so at 0.5 every swatch keeps its hue but is half
                // transparent.
                color.a = btnOpacity;
                carColorEntity[i].colorBtns.GetComponent<UnityEngine.UI.Image>().color = color;

                if (carColorEntity[colorNum].color_lock != null)
                {
                    if (carColorEntity[colorNum].colorState == ColorState.Opened)
                    {
                        carColorEntity[colorNum].color_lock.SetActive(false);
                    }
                    else
                    {
                        carColorEntity[colorNum].color_lock.SetActive(true);
                    }
                }

            }

        }
    }

    public void SetColor(int num)
    {
        // colorNum is set before the lock checks, so a locked entry stays selected for
        // OpenedRewardColor, while the paint and saved index keep the previous colour.
        colorNum = num;
        if(carColorEntity[colorNum].colorState==ColorState.ClosedByAds)
        {
            GameObject.FindGameObjectWithTag("MAIN").GetComponent<GarageGUIController>().dialogShowVideo.SetActive(true);
            return;
        }
        
        if (carColorEntity[colorNum].colorState == ColorState.ClosedByTime)
        {
            GameObject.FindGameObjectWithTag("MAIN").GetComponent<GarageGUIController>().dialogTimeRemain.SetActive(true);
            return;
        }

        carMaterial = carColorEntity[colorNum].carMaterials;
        carColor = carColorEntity[colorNum].carColors;
        PaintCar();
        
        // Only an opened colour reaches this save.
        PlayerPrefs.SetInt("CarColor" + carNum, colorNum);
         
    }


    public void OpenedRewardColor()
    {
        // Unlocks whichever entry SetColor last selected; the car is not repainted here.
        PlayerPrefs.SetInt("ColorState_" + carNum + "_" + colorNum, (int)ColorState.Opened);
        carColorEntity[colorNum].color_lock.SetActive(false);
        carColorEntity[colorNum].colorState = ColorState.Opened;
    }

    public void OpenedTimeColor()
    {
        // The index comes from the DailyBonus component on this object, not from the last SetColor
        // call.
        colorNum = gameObject.GetComponent<DailyBonus>().colorNum;
        PlayerPrefs.SetInt("ColorState_" + carNum + "_" + colorNum, (int)ColorState.Opened);
        carColorEntity[colorNum].color_lock.SetActive(false);
        carColorEntity[colorNum].colorState = ColorState.Opened;

    }
}
