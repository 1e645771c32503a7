/*
 * Runs one scare prop in a room: its type sets fear, duration, cooldown, price and how many uses
 * it has. Activate starts a shake and marks the prop active, and while it is active Update makes
 * it add fear to every person inside the room's horizontal span. A single timer, currentTime,
 * times both the active period and the cooldown. GameManager calls Deactivate and CheckBroken
 * between days, and heavily used props become broken until Repair is paid for.
 */
using UnityEngine;
using System.Collections;

public class Prop : MonoBehaviour {

	public PropType type;
	public bool bought;
	[HideInInspector]
	public int price;
	[HideInInspector]
	public int cooldown;
	[HideInInspector]
	public float currentTime;
	[HideInInspector]
	public bool broken;
	int maxTimesUsed;
	int timesUsed;
	int duration;
	int fear;
	bool activated;
	Room room;
	SpriteRenderer spriteRenderer;

	void Awake () {
		broken = false;
		room = GetComponentInParent<Room> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();

		// If not bought, hide
		if (!bought) {
			spriteRenderer.enabled = false;
		}

		// Get values
		switch(type) {
		case PropType.Small:
			fear = GameConfig.prop_smallFear;
			duration = GameConfig.prop_smallDuration;
			cooldown = GameConfig.prop_smallCooldown;
			price = GameConfig.prop_smallPrice;
			maxTimesUsed = GameConfig.prop_smallMaxUsed;
			break;
		case PropType.Medium:
			fear = GameConfig.prop_mediumFear;
			duration = GameConfig.prop_mediumDuration;
			cooldown = GameConfig.prop_mediumCooldown;
			price = GameConfig.prop_mediumPrice;
			maxTimesUsed = GameConfig.prop_mediumMaxUsed;
			break;
		case PropType.Big:
			fear = GameConfig.prop_bigFear;
			duration = GameConfig.prop_bigDuration;
			cooldown = GameConfig.prop_bigCooldown;
			price = GameConfig.prop_bigPrice;
			maxTimesUsed = GameConfig.prop_bigMaxUsed;
			break;
		case PropType.Boss:
			fear = GameConfig.prop_bossFear;
			duration = GameConfig.prop_bossDuration;
			cooldown = GameConfig.prop_bossCooldown;
			price = GameConfig.prop_bossPrice;
			maxTimesUsed = GameConfig.prop_bossMaxUsed;
			break;
		}
		// Starting at the full cooldown lets the prop fire straight away.
		currentTime = cooldown;
	}

	public void Activate() {
		if (!broken && !activated && currentTime >= cooldown) {
			StopAllCoroutines ();
			activated = true;
			timesUsed++;
			// The same timer counts up from here for both the active period and the cooldown. For
			// example, a small prop scares for about 1 second and can fire again 10 seconds after
			// it was triggered.
			currentTime = 0;

			StartCoroutine ("Shake");
		}
	}

	IEnumerator Shake() {
		float shakeTime = 0f;
		Vector3 original = transform.position;
		while (shakeTime < duration) {
			shakeTime += Time.deltaTime;
			// Jitters the prop up to 3 units each way every frame, then puts it back at its
			// starting position.
			transform.position = new Vector3 (original.x + (Random.value * 6 - 3), original.y + (Random.value * 6 - 3), original.z);
			yield return new WaitForSeconds (0.0001f);
		}
		transform.position = original;
	}

	public void Deactivate() {
		if (activated) {
			activated = false;
		}
	}

	public void CheckBroken() {
		if (timesUsed >= maxTimesUsed) {
			broken = true;
			// The repairProp flag shows the repair panel only the first time any prop breaks.
			if (!GameManager.instance.repairProp) {
				UIManager.instance.ShowRepairPanel ();
				GameManager.instance.repairProp = true;
			}
		} else {
			broken = false;
		}
	}
		
	void Update () {
		currentTime += Time.deltaTime;
		if (activated) {
			AffectPersons ();
			if (currentTime >= duration) {
				Deactivate ();
			}
		}
	}

	public void Buy() {
		if(!bought && GameManager.instance.money >= price){
			GameManager.instance.money -= price;
			GameManager.instance.boughtProp = true;
			bought = true;
			spriteRenderer.enabled = true;
		}
	}

	public void Repair() {
		// Repair costs half the price with integer division: a small prop (20) costs 10, and the
		// boss prop (price 0) is free.
		if(broken && GameManager.instance.money >= price / 2){
			GameManager.instance.money -= (price/2);
			broken = false;
			timesUsed = 0;
		}
	}

	void AffectPersons() {
		GameObject[] persons = GameObject.FindGameObjectsWithTag("Persons");

		foreach(GameObject personObj in persons) {
			// The room covers from its own x to room_size to the right, so a room at x 1200 covers
			// 1200 to 1800.
			if (personObj.transform.position.x >= room.transform.position.x &&
				personObj.transform.position.x <= room.transform.position.x + GameConfig.room_size) {
				Person person = personObj.GetComponent<Person> ();
				if (person != null) {
					person.AddFear (gameObject, fear);
				}
			}
		}
	}
}
