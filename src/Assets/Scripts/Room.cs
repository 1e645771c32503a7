/*
 * A room that, once bought, raises the fear of nearby people every frame. Awake reads its price
 * and fear amount from GameConfig and shows the active or empty sprite. Buy spends the money and
 * switches the sprite.
 */
using UnityEngine;

public class Room : MonoBehaviour {
	public bool bought;
	public Sprite emptyImage;
	public Sprite activeImage;
	
	[HideInInspector]
	public int price;

	private SpriteRenderer spriteRenderer;
	private int fear;

	// Use this for initialization
	void Awake () {
		price = GameConfig.room_price;
		fear = GameConfig.room_fear;
		spriteRenderer = GetComponent<SpriteRenderer> ();
		if (bought) {
			spriteRenderer.sprite = activeImage;
		} else {
			spriteRenderer.sprite = emptyImage;
		}
	}

	public void Buy(){
		// Refuses a second purchase and any purchase the current money cannot cover.
		if (!bought && GameManager.instance.money >= price) {
			GameManager.instance.money -= price;
			bought = true;
			spriteRenderer.sprite = activeImage;
		}
	}

	// Update is called once per frame
	void Update () {
		if (bought) {
			AffectPersons();
		}
	}

	private void AffectPersons(){
		foreach(GameObject person in GameObject.FindGameObjectsWithTag("Persons")){
			// Range is inclusive on both ends; a room at x 10 with room_size 5 covers people from
			// 10 to 15.
			if(person.transform.position.x >= transform.position.x){
				if(person.transform.position.x <= transform.position.x+GameConfig.room_size){
					var component = person.GetComponent<Person>();
					if(component != null){
						// The room passes itself as the source of the fear.
						component.AddFear(gameObject, fear);
					}
				}
			}
		}
	}
}
