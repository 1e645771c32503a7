/*
 * Runs one visitor who walks right across the level until props frighten it enough, then turns
 * back, fades out and is removed. Start picks the animator and the fear and money values from the
 * type that PersonManager set after instantiating it. Props push fear through AddFear, and
 * reaching the threshold pays money into GameManager once and starts the fade coroutine. Each
 * frame, Update maps the fear ratio to an animation state and a sign colour. The person is removed
 * through PersonManager either when the fade finishes or when it walks past the level's right
 * edge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Person : MonoBehaviour {

	public PersonType type;
	public RuntimeAnimatorController kidMale, kidFemale, teenMale, teenFemale, adultMale, adultFemale;
	public Color fear1, fear2, fear3, fear4;
	public GameObject fearSignPrefab, textPrefab;
	Animator animator;
	SpriteRenderer spriteRenderer, fearSignRenderer;
	GameObject fearSign;
	TextMesh text;
	int fear, totalFear;
	bool running;
	int money;
	/// <summary>
	/// Props that have already scared this person, so each prop adds its fear at most once, even
	/// though it calls AddFear every frame while active.
	/// </summary>
	List<GameObject> affected = new List<GameObject>();

	void Awake() {
		animator = GetComponent<Animator> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	void Start () {
		// Create fear sign
		fearSign = Instantiate (fearSignPrefab);
		fearSign.transform.parent = transform;
		// Places the sign above the person and one unit nearer the camera so it draws in front.
		fearSign.transform.position = transform.position + new Vector3 (0, 95, -1);
		fearSignRenderer = fearSign.GetComponent<SpriteRenderer> ();

		// Setup person type
		switch(type) {
		case PersonType.AdultFemale:
			animator.runtimeAnimatorController = adultFemale;
			totalFear = GameConfig.person_adultTotalFear;
			money = GameConfig.person_adultMoney;
			break;
		case PersonType.AdultMale:
			animator.runtimeAnimatorController = adultMale;
			totalFear = GameConfig.person_adultTotalFear;
			money = GameConfig.person_adultMoney;
			break;
		case PersonType.KidFemale:
			animator.runtimeAnimatorController = kidFemale;
			totalFear = GameConfig.person_kidTotalFear;
			money = GameConfig.person_kidMoney;
			break;
		case PersonType.KidMale:
			animator.runtimeAnimatorController = kidMale;
			totalFear = GameConfig.person_kidTotalFear;
			money = GameConfig.person_kidMoney;
			break;
		case PersonType.TeenFemale:
			animator.runtimeAnimatorController = teenFemale;
			totalFear = GameConfig.person_teenTotalFear;
			money = GameConfig.person_teenMoney;
			break;
		case PersonType.TeenMale:
			animator.runtimeAnimatorController = teenMale;
			totalFear = GameConfig.person_teenTotalFear;
			money = GameConfig.person_teenMoney;
			break;
		}
	}

	public void AddFear(GameObject prop, int propFear) {
		// Running persons take no more fear, so the money payout further down happens only once.
		if (!running && !affected.Contains(prop)) {
			fear += propFear;
			affected.Add (prop);
			// Example: a kid has totalFear 5, so one big prop (fear 5) is enough, while small
			// props (fear 1) would need five different props.
			if (fear >= totalFear) {
				running = true;
				GameManager.instance.money += money;
				// Create floating money text
				text = Instantiate (textPrefab).GetComponent<TextMesh> ();
				text.transform.parent = transform;
				text.transform.position = transform.position + new Vector3 (0, 200, text.transform.position.z);
				// Set texts
				text.text = "+$" + money.ToString ();
				// Clears any earlier coroutine before the fade starts, so only one fade is
				// running.
				StopAllCoroutines ();
				StartCoroutine ("WaitRun");
			}
		}
	}

	IEnumerator WaitRun() {
		// Alpha drops by deltaTime/2 per frame, so a fully opaque person fades out in about two
		// seconds while the money text rises and fades with it.
		while (spriteRenderer.color.a > 0) {
			Color c = spriteRenderer.color;
			spriteRenderer.color = new Color (c.r, c.g, c.b, c.a - Time.deltaTime / 2);
			// Slide up + fadeout for money text
			text.color = new Color(text.color.r, text.color.g, text.color.b, spriteRenderer.color.a);
			text.transform.position = new Vector3 (text.transform.position.x, text.transform.position.y + Time.deltaTime * 150, text.transform.position.z);
			yield return new WaitForSeconds (0.001f);
		}
		// Remove person when outside
		PersonManager.instance.RemovePerson (this);
	}
		
	void Update () {

		// Values
		int speed;
		// A negative run speed makes Translate move the person left, back toward where it came
		// from.
		if (running) {
			transform.localScale.Set (-1, 1, 1);
			speed = GameConfig.person_runSpeed;
		} else {
			transform.localScale.Set (1, 1, 1);
			speed = GameConfig.person_walkSpeed;
		}

		// Check fear
		float value = (float)fear / totalFear;
		if (value < 0.5f) {
			animator.SetInteger ("AnimState", 0);
			fearSignRenderer.color = new Color (fear1.r, fear1.g, fear1.b, spriteRenderer.color.a);
		} else if (value < 0.75f) {
			animator.SetInteger ("AnimState", 1);
			fearSignRenderer.color = new Color (fear2.r, fear2.g, fear2.b, spriteRenderer.color.a);
		} else if (value < 1f) {
			animator.SetInteger ("AnimState", 2);
			fearSignRenderer.color = new Color (fear3.r, fear3.g, fear3.b, spriteRenderer.color.a);
		} else {
			animator.SetInteger ("AnimState", 3);
			fearSignRenderer.color = new Color (fear4.r, fear4.g, fear4.b, spriteRenderer.color.a);
		}

		// Move
		transform.Translate (Time.deltaTime * speed, 0, 0);

		// Remove if outside
		if (transform.position.x > GameConfig.gameSizeX) {
			PersonManager.instance.RemovePerson (this);
		}
	}
}
