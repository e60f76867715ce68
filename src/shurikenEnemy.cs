/*
 * Spins an enemy toward a fixed point below and across from its spawn side, faster at higher
 * scores, and destroys it after four seconds or once off screen.
 */
using UnityEngine;

public class shurikenEnemy : MonoBehaviour {
    public Vector3 target;
    public Transform myTransform ;
    private int speed = 30;
    private int inverse = 1;
	// Use this for initialization
	void Start () {
	    myTransform = transform;
        attackPlayer();
        // Speed is fixed at spawn: score 300 gives 40, 600 gives 50, 100 or less keeps 30.
        if (scoreDisplayer.score > 500)
        {
            speed = 50;
        }
        else if (scoreDisplayer.score > 100)
        {
            speed = 40;
        }
	}

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        
        myTransform.position = Vector3.MoveTowards(myTransform.position, target, speed * Time.deltaTime);
        myTransform.Rotate(0, 0, 10 * inverse);
    }

    void attackPlayer()
    {
        // Spawning at x above 9 aims left, spinning positively; otherwise right, spinning the
        // other way.
        if (transform.position.x > 9)
        {
            inverse = 1;
            target = new Vector3(-16, -16, -5);
        }
        else
        {
            inverse = -1;
            target = new Vector3(16, -16, -5);
        }
        Destroy(gameObject,4);
    }
}
