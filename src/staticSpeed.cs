using UnityEngine;

/// <summary>
/// The speed at which coins and enemies scroll. A death changes it, so each level sets it again
/// from the inspector value when it starts.
/// </summary>
public class staticSpeed : MonoBehaviour {
	public static Vector3 scrollingSpeed;
	public Vector3 speed = new Vector3(0, -20, 0);

	void Start () {
		scrollingSpeed = speed;
	}
}
