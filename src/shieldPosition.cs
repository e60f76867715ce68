using UnityEngine;

/// <summary>
/// The hero's shield. player sets the state: 0 off, 1 worn, 2 worn in power mode.
/// </summary>
public class shieldPosition : MonoBehaviour {
	public static int transitionState;
}
