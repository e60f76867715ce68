// Stand-in for Unity's GrayscaleEffect image effect: nothing is drawn; the player only switches it on and off.
public class GrayscaleEffect : UnityEngine.MonoBehaviour {
}
