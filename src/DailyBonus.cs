/*
 * Runs a 24-hour countdown for each car and colour pair, keeps it in PlayerPrefs, shows it in two
 * text fields and tells the GarageController when it runs out. Awake decides whether the countdown
 * runs at all. Start or PlayerBuyedCar then loads or creates the deadline, and Update ticks it
 * until the deadline passes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyBonus : MonoBehaviour
{
    public int carNum = 0;
    public int colorNum = 0;
    public Text timer;
    public Text timer2;
    private DateTime dateNow;
    private DateTime dateLate;
    public string formattedTime;
    private bool isWorked = true;
    
    void Awake()
    {
        // A colour whose state is stored as Opened gets no countdown, and neither does a car other
        // than car 0 without an open flag.
        if (PlayerPrefs.HasKey("ColorState_" + carNum + "_" + colorNum))
        {
            if (PlayerPrefs.GetInt("ColorState_" + carNum + "_" + colorNum) == (int)ColorState.Opened)
            {
                isWorked = false;
            }
        }
        if (!PlayerPrefs.HasKey("Car" + carNum + "Open"))
        {
            if (carNum != 0)
            {
                isWorked = false;
            }
        }
    }

    void Start()
    {
        if (isWorked)
        {
            CheckDailyBonus();
        }
    }

    void CheckDailyBonus()
    {
        dateNow = DateTime.Now;
        dateLate = DateTime.Now;
        string key = "LastPlayTime_" + carNum + "_" + colorNum;
        if (PlayerPrefs.HasKey(key))
        {       
            dateLate = DateTime.Parse(PlayerPrefs.GetString(key));
        }
        else
        {
            // The first check stores a deadline one day ahead. Later runs read that deadline back,
            // so the countdown carries on across restarts.
            dateLate = dateNow.AddDays(1);
            PlayerPrefs.SetString(key, dateLate.ToString());
        }
    }

    void Update()
    {
        if (isWorked)
        {
            // Only hours, minutes and seconds are shown: a deadline of 10:00 tomorrow seen at
            // 14:30 today displays 19:30:00.
            TimeSpan time = dateLate - DateTime.Now;
            formattedTime = string.Format("{0:00}:{1:00}:{2:00}",
                             time.Hours,
                             time.Minutes,
                             time.Seconds);
            timer.text = formattedTime;
            timer2.text = formattedTime;
            if (dateLate < DateTime.Now)
            {
                FindObjectOfType<GarageController>().OpenedTimeColor();
                // Cleared so the garage is notified only once for each countdown.
                isWorked = false;
            }
        }
    }

    public void PlayerBuyedCar()
    {
        isWorked = true;
        CheckDailyBonus();
    }

}
