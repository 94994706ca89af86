using UnityEngine;

/// <summary>
/// Keeps this arrow 70 units above the player, turning with it.
/// </summary>
public class GPSArrow : MonoBehaviour {

	public Transform player;
	private Vector3 pos;
	private Quaternion rot;
	
	// Use this for initialization
	void Start () {
		pos = this.transform.position;
		rot = this.transform.rotation;
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
		transform.position = new Vector3(player.position.x, player.position.y + 70, player.position.z);
		// The start rotation is kept as an offset, so the arrow's own tilt is held while it turns
		// with the player.
		transform.rotation = player.rotation * rot;
	
	}
	
}
