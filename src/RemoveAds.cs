using UnityEngine;

/// <summary>
/// Overrides both Start and ButtonClick of Button1 with empty bodies.
/// </summary>
public class RemoveAds : Button1 {

	public override void Start () {
	}

	public override void ButtonClick () {
	}
}
