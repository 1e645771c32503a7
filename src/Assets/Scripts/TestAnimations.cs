/*
 * Cycles the Animator integer "AnimState" from minAnimState to maxAnimState, moving one step every
 * changeTime seconds.
 */
using UnityEngine;

public class TestAnimations : MonoBehaviour {

	public int minAnimState = 0;
	public int maxAnimState = 3;
	public float changeTime = 2;
	private float time = 0;
	private int animState;
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		animState = minAnimState;
		if (animator != null) {
			animator.SetInteger ("AnimState", animState);
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time >= changeTime) {
			animState++;
			// Any time past changeTime is dropped rather than carried over.
			time = 0;
			// With the defaults, the states run 0, 1, 2, 3 and then back to 0.
			if(animState > maxAnimState){
				animState = minAnimState;
			}
			if (animator != null) {
				animator.SetInteger ("AnimState", animState); 
			}
		}
	}
}
