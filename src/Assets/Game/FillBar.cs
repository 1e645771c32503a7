/*
 * Each frame clamps percent into 0..1 and applies it as the x scale; SetColor tints the sprite.
 */
using UnityEngine;

public class FillBar : MonoBehaviour {

	public float percent = 1;

	void Update () {
		if (percent < 0) {
			percent = 0;
		}
		if (percent > 1) {
			percent = 1;
		}
		transform.localScale = new Vector3 (percent, 1, 1);
	}

	public void SetColor(Color color) {
		GetComponent<SpriteRenderer> ().color = color;
	}
}
