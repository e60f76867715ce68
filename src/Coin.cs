using UnityEngine;

public class Coin : MonoBehaviour {
    private Transform thisTransform;
	// Use this for initialization
	void Start () {
	    thisTransform = transform;
	}

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        // Moves at the shared scrolling speed until it leaves view.
        thisTransform.Translate(staticSpeed.scrollingSpeed * Time.deltaTime);
	}
}
