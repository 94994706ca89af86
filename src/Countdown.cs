/*
 * Each enable restarts a countdown on the GUIText. Below half a second it shows GoText, starts the
 * timer, makes the Player's rigidbody non-kinematic, and hides itself after disableTextTime.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

private float timeLeft;
private bool stopTimer;

public Timer timer;

public float count = 4.00F;
public string GoText = "GO !!!";
public float disableTextTime = 2.00F;

void OnEnable(){
	timeLeft = count;
	stopTimer = false;
}
void Update () {
if (!stopTimer){
timeLeft -= Time.deltaTime;
// ToString("0") rounds, so with a count of 4 the text shows 4, 3, 2 and 1 before GoText appears.
if (timeLeft > 0.5f){
GetComponent<GUIText>().text = timeLeft.ToString("0"); 
}
else{
GetComponent<GUIText>().text = GoText;
stopTimer = true;
timer.StartTimer();
GameObject myPlayer = GameObject.FindGameObjectWithTag("Player");
myPlayer.GetComponent<Rigidbody>().isKinematic = false;
Invoke("DisableText",disableTextTime);
} 
}

}
void DisableText(){
gameObject.SetActive(false);
}

}
