using UnityEngine;

/// <summary>
/// Base of every screen that GameNavigationController opens.
/// </summary>
public class BasePanel : MonoBehaviour {
}
