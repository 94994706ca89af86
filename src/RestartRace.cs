using UnityEngine;

/// <summary>
/// Overrides the Button1 click handler with an empty body, so clicking does nothing.
/// </summary>
public class RestartRace : Button1 {

	public override void ButtonClick () {	
	}
}
