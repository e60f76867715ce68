/*
 * Scrolls this enemy with the shared scroll velocity, throws a shuriken after 0.8 s (plus one at
 * 1.2 s when score exceeds 500), and destroys it once off-screen.
 */
using UnityEngine;

public class climbingEnemy : MonoBehaviour {
	private Transform thisTransform;
	public GameObject Shuriken;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		Invoke("throwShuriken",0.8f);
		if(scoreDisplayer.score >500) {
			Invoke("throwShuriken",1.2f);
		}
	}

	void OnBecameInvisible() {
		Destroy(gameObject);
	}
	void throwShuriken() {
		Instantiate(Shuriken,thisTransform.position,Quaternion.identity);
	}
	// Update is called once per frame
	void Update () {
		thisTransform.Translate (staticSpeed.scrollingSpeed * Time.deltaTime );
	}
}
