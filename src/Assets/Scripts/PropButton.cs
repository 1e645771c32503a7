/*
 * Drives a prop's button from the state of its parent room, its prop and the game's planning flag.
 * Each frame, Update picks the sprite, price text, tint and cooldown bar to show, and Click
 * carries out the matching action. Nothing happens until the room is bought. While planning, an
 * unbought prop can be bought and a broken one repaired. Outside planning, a working prop can be
 * activated once its currentTime reaches its cooldown, and activation plays the source's clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropButton : MonoBehaviour {
	private Room room;
	private Prop prop;
	private TextMesh text;
	private FillBar fillBar;
	private AudioSource audioSource;
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Awake () {
		room = GetComponentInParent<Room> ();
		prop = GetComponentInChildren<Prop> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		text = GetComponentInChildren<TextMesh>();
		fillBar = GetComponentInChildren<FillBar> ();
		audioSource = GetComponent<AudioSource> ();
	}

	private void Click(){
		if (room.bought) {
			if (prop.bought) {
				if (GameManager.instance.planing) {
					if (prop.broken) {
						prop.Repair();
					}
				} else {
					// Same test that Update uses to show the use button without a fill bar, so a
					// click only acts when the button looks ready.
					if (prop.currentTime >= prop.cooldown && !prop.broken) {
						prop.Activate ();
						audioSource.PlayOneShot(audioSource.clip);
					}
				}
			} else {
				if(GameManager.instance.planing){
					prop.Buy();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Reset each frame so the half-transparent cooldown tint is cleared once the prop is ready
		// or the state changes.
		spriteRenderer.color = Color.white;
		if (room.bought) {
			if (prop.bought) {
				if (GameManager.instance.planing) {
					if (prop.broken) {
						spriteRenderer.sprite = UIManager.instance.propRepairButton;
						// Repair is shown at half the prop price; a price of 30 shows "$15".
						text.text = "$"+(prop.price/2).ToString();
						// The fill bar's parent object is hidden, so any frame or background
						// around the bar goes with it.
						fillBar.gameObject.transform.parent.gameObject.SetActive(false);
					} else {
						text.text = string.Empty;
						fillBar.gameObject.transform.parent.gameObject.SetActive(false);
						spriteRenderer.sprite = null;
					}
				} else {
					if(!prop.broken){
						text.text = string.Empty;
						spriteRenderer.sprite = UIManager.instance.propUseButton;
						if(prop.currentTime >= prop.cooldown){
							fillBar.gameObject.transform.parent.gameObject.SetActive(false);
						}else{
							spriteRenderer.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
							fillBar.gameObject.transform.parent.gameObject.SetActive(true);
							// Fraction of the cooldown elapsed; currentTime 1.5 with cooldown 3
							// gives 0.5.
							fillBar.percent = prop.currentTime/prop.cooldown;
						}
					}else{
						text.text = string.Empty;
						fillBar.gameObject.transform.parent.gameObject.SetActive(false);
						spriteRenderer.sprite = null;
					}
				}
			} else {
				if(GameManager.instance.planing){
					text.text = "$"+prop.price.ToString();
					fillBar.gameObject.transform.parent.gameObject.SetActive(false);
					spriteRenderer.sprite = UIManager.instance.propBuyButton;
				}else{
					text.text = string.Empty;
					fillBar.gameObject.transform.parent.gameObject.SetActive(false);
					spriteRenderer.sprite = null;
				}
			}
		} else {
			text.text = string.Empty;
			fillBar.gameObject.transform.parent.gameObject.SetActive(false);
			spriteRenderer.sprite = null;
		}
	}
}
