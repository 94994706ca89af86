/*
 * Drives a car's turn signals, hazard lights, headlights, rear and stop lights and horn, and shows
 * their state on UI button images. The toggle methods set flags and reset a shared countdown.
 * Update then blinks whichever side is flagged by swapping renderer materials and turning sprite
 * objects on and off. Both sides read the same timer, so in hazard mode they flash in step.
 * RearMove and StopMove are driven from outside, and Horn plays a clip on an AudioSource added in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarLights : MonoBehaviour {
	/// <summary>
	/// Full blink period in seconds: a flagged side is dark for the first half of each period and
	/// lit for the second.
	/// </summary>
	public float delay;

	public Material lightOnMaterial;
	public Material lightOnMaterialPovorot;
	public Material lightOffMaterial;

	public GameObject backLeftLightSprite;
	public GameObject backRightLightSprite;
	public GameObject frontLeftLightSprite;
	public GameObject frontRightLightSprite;
	public GameObject[] stopLightSprite;
	public GameObject[] rearLightSprite;

	public GameObject backLeftLight;
	public GameObject backRightLight;
	public GameObject frontLeftLight;
	public GameObject frontRightLight;
	public GameObject rearLight;
	public GameObject stopLight;
	public GameObject frontLight;


	public GameObject spotlight1;
	public GameObject spotlight2;

	public AudioClip horn;

	public Image btnLeftLight;
	public Image btnRightLight;
	public Image btnEmergencyLight;
	public Image btnFrontLight;

	public Color leftLightColor;
	public Color rightLightColor;
	public Color emergencyLightColor;
	public Color frontLightColor;

	public float alphaBtnOff;
	public float alphaBtnOn;


	bool leftLightOn;
	bool rightLightOn;
	bool stopLightOn;
	bool rearLightOn;
	bool frontLightOn;
	bool emergencyLightOn;

	/// <summary>
	/// Shared countdown for both sides. It is reset to delay by every toggle and whenever it drops
	/// below zero.
	/// </summary>
	float time;

	Material lightOnMaterialInst;
	Material lightOnMaterialPovorotInst;
	Material lightOffMaterialInst;

	AudioSource audioS;

	void Start()
	{
		// These are plain reference assignments, so the Inst fields point at the same material
		// assets as the inspector fields.
		lightOnMaterialInst = lightOnMaterial;
		lightOffMaterialInst = lightOffMaterial;
		lightOnMaterialPovorotInst = lightOnMaterialPovorot;

		// The horn source is added at runtime, so the car needs no AudioSource of its own.
		audioS = gameObject.AddComponent<AudioSource>();
		audioS.clip = horn;

		// Assigning Color.white also resets alpha to 1, so SetBtnAlpha must come after each colour
		// assignment.
		btnLeftLight.color = Color.white;
		SetBtnAlpha(btnLeftLight, alphaBtnOff);
		btnRightLight.color = Color.white;
		SetBtnAlpha(btnRightLight, alphaBtnOff);
		btnEmergencyLight.color = Color.white;
		SetBtnAlpha(btnEmergencyLight, alphaBtnOff);
		btnFrontLight.color = Color.white;
		SetBtnAlpha(btnFrontLight, alphaBtnOff);
	}

	//car left and right light rotation
	void Update()
	{

			// The timer keeps running down even with no signal on; every toggle resets it, so a
			// stale value is never shown.
			time -= Time.deltaTime;

			if(leftLightOn)
			{
			// Below zero the period restarts, and that frame keeps the previous look. For example,
			// with delay 1 the side is dark while time falls from 1 to 0.5 and lit from 0.5 to 0,
			// and then the cycle repeats.
			if(time < 0)
				time = delay;
			else if (time < delay*0.5f)
				{
					backLeftLight.GetComponent<Renderer>().material = lightOnMaterialPovorotInst;
					frontLeftLight.GetComponent<Renderer>().material = lightOnMaterialPovorotInst;
					backLeftLightSprite.SetActive(true);
					frontLeftLightSprite.SetActive(true);

					btnLeftLight.color = leftLightColor;
					SetBtnAlpha(btnLeftLight, alphaBtnOn);
				} else {
				backLeftLight.GetComponent<Renderer>().material = lightOffMaterialInst;
				frontLeftLight.GetComponent<Renderer>().material = lightOffMaterialInst;
					backLeftLightSprite.SetActive(false);
					frontLeftLightSprite.SetActive(false);

					btnLeftLight.color = Color.white;
					SetBtnAlpha(btnLeftLight, alphaBtnOff);
				}		
			}

		// This reads the same timer as the left block, which is why both sides blink together when
		// the hazards are on.
		if(rightLightOn)
		{
			if(time < 0)
				time = delay;
			else if (time < delay * 0.5f)
			{
				backRightLight.GetComponent<Renderer>().material = lightOnMaterialPovorotInst;
				frontRightLight.GetComponent<Renderer>().material = lightOnMaterialPovorotInst;
				backRightLightSprite.SetActive(true);
				frontRightLightSprite.SetActive(true);
				btnRightLight.color = rightLightColor;
				SetBtnAlpha(btnRightLight, alphaBtnOn);
			} else {
				backRightLight.GetComponent<Renderer>().material = lightOffMaterialInst;
				frontRightLight.GetComponent<Renderer>().material = lightOffMaterialInst;
				backRightLightSprite.SetActive(false);
				frontRightLightSprite.SetActive(false);

				btnRightLight.color = Color.white;
				SetBtnAlpha(btnRightLight, alphaBtnOff);
			}		
		}
	}

	/// <summary>
	/// Both sides are cleared first. With the hazards on, leftLightOn is forced false so the toggle
	/// below turns the left signal on rather than off. rightLightOn is cleared so only one side
	/// blinks, and time = delay restarts the period on its dark half.
	/// </summary>
	public void OnLeftLight()
	{
		OffLeftRightLight();
		if (emergencyLightOn) {
			emergencyLightOn = false;
			leftLightOn = false;

			btnEmergencyLight.color = Color.white;
			SetBtnAlpha(btnEmergencyLight, alphaBtnOff);
		}
		rightLightOn = false;
		leftLightOn = !leftLightOn;
		time = delay;
	}

	/// <summary>
	/// Mirror of OnLeftLight for the right side.
	/// </summary>
	public void OnRightLight()
	{
		OffLeftRightLight();
		if (emergencyLightOn) {
			emergencyLightOn = false;
			rightLightOn = false;

			btnEmergencyLight.color = Color.white;
			SetBtnAlpha(btnEmergencyLight, alphaBtnOff);
		}
		leftLightOn = false;
		rightLightOn = !rightLightOn;
		time = delay;
	}

	/// <summary>
	/// Only the visuals and buttons are switched off here; the flags are untouched, so a flagged
	/// side lights again on its next lit half in Update.
	/// </summary>
	public void OffLeftRightLight()
	{
		
		backLeftLightSprite.SetActive(false);
		backRightLightSprite.SetActive(false);
		frontLeftLightSprite.SetActive(false);
		frontRightLightSprite.SetActive(false);

		backLeftLight.GetComponent<Renderer>().material = lightOffMaterialInst;
		frontLeftLight.GetComponent<Renderer>().material = lightOffMaterialInst;	
		backRightLight.GetComponent<Renderer>().material = lightOffMaterialInst;
		frontRightLight.GetComponent<Renderer>().material = lightOffMaterialInst;

		btnLeftLight.color = Color.white;
		SetBtnAlpha(btnLeftLight, alphaBtnOff);
		btnRightLight.color = Color.white;
		SetBtnAlpha(btnRightLight, alphaBtnOff);
	}

	/// <summary>
	/// Both side flags follow the hazard flag, so turning the hazards off also stops any single
	/// turn signal.
	/// </summary>
	public void EmergencyLight()
	{

		emergencyLightOn = !emergencyLightOn;
		OffLeftRightLight();
		time = delay;

		if(emergencyLightOn)
		{
			rightLightOn = true;
			leftLightOn = true;

			btnEmergencyLight.color = emergencyLightColor;
			SetBtnAlpha(btnEmergencyLight, alphaBtnOn);
		} else {

			rightLightOn = false;
			leftLightOn = false;

			btnEmergencyLight.color = Color.white;
			SetBtnAlpha(btnEmergencyLight, alphaBtnOff);
		}
	}

	//car back lights (rear and stop)
	public void RearMove(bool on)
	{
		// On or off, the material and every sprite in rearLightSprite switch together.
		rearLight.GetComponent<Renderer>().material = on? lightOnMaterialInst : lightOffMaterialInst;

		if (on) {
			foreach(GameObject g in rearLightSprite)
			{
				g.SetActive(true);
			}
		} else {
			foreach(GameObject g in rearLightSprite)
			{
				g.SetActive(false);
			}
		}
	}

	public void StopMove(bool on)
	{
		// Works the same way as RearMove, but for the stop light and stopLightSprite.
		stopLight.GetComponent<Renderer>().material = on? lightOnMaterialInst : lightOffMaterialInst;

		if (on) {
			foreach(GameObject g in stopLightSprite)
			{
				g.SetActive(true);
			}
		} else {
			foreach(GameObject g in stopLightSprite)
			{
				g.SetActive(false);
			}
		}
	}

	public void   FrontLight()
	{
		// The flag, the headlight material, both spotlight objects and the button all switch
		// together.
		frontLightOn = !frontLightOn;

		if (frontLightOn) {

			frontLight.GetComponent<Renderer>().material = lightOnMaterialInst;
			spotlight1.SetActive(true);
			spotlight2.SetActive(true);
			btnFrontLight.color = frontLightColor;
			SetBtnAlpha(btnFrontLight, alphaBtnOn);
		} else {


			frontLight.GetComponent<Renderer>().material = lightOffMaterialInst;
			spotlight1.SetActive(false);
			spotlight2.SetActive(false);
			btnFrontLight.color = Color.white;
			SetBtnAlpha(btnFrontLight, alphaBtnOff);
		}
	}

	public void Horn()
	{
		audioS.Play();
	}

	/// <summary>
	/// Only the alpha is changed; the image keeps the RGB it already has.
	/// </summary>
	private void SetBtnAlpha(Image img, float alphaBtn){

		Color newColor = img.color;
		newColor.a = alphaBtn;
		img.color = newColor;
	}
}
