/*
 * Shows its parent room's price only during planning, and a click during planning tries to buy the
 * room.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomButton : MonoBehaviour {
	private Room room;
	private TextMesh text;
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Awake () {
		room = GetComponentInParent<Room> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		text = GetComponentInChildren<TextMesh>();
	}

	private void Click(){
		if (GameManager.instance.planing && !room.bought) {
			room.Buy();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (room.bought) {
			// Once the room is bought, the button removes itself for good.
			Destroy(this.gameObject);
		} else {
			if (GameManager.instance.planing) {
				spriteRenderer.enabled = true;
				text.text = "$"+GameConfig.room_price;
			} else {
				spriteRenderer.enabled = false;
				text.text = string.Empty;
			}
		}
	}
}
