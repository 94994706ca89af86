/*
 * Floats a UI text upward from its parent's centre at speed units per second while fading it, and
 * destroys it after lifeTime seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FloatingMessages : MonoBehaviour
{
    private RectTransform myRectTransform;
    private Text myText;
    public float speed = 100f;
    public float lifeTime = 2f;
    float alpha = 1;

    IEnumerator Start()
    {
        myRectTransform = GetComponent<RectTransform>();
        myText = GetComponent<Text>();
        myRectTransform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }

    void Update()
    {
        myRectTransform.localPosition = new Vector3(myRectTransform.localPosition.x, 
		                                            myRectTransform.localPosition.y + Time.deltaTime * speed, 
		                                            myRectTransform.localPosition.z);
		// Alpha falls by one each second, so the text is invisible after 1 s, while the default
		// lifetime is 2 s; the colour is also forced to white.
		alpha -= Time.deltaTime;
		myText.color = new Color (1, 1, 1, alpha);
    }
}
