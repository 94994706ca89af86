using UnityEngine;

/// <summary>
/// Adds nothing to Button1 and behaves exactly as its base class.
/// </summary>
public class MoreApps : Button1 {
}
