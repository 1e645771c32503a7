/*
 * Turns each day's row of GameConfig.days_waves into randomly filled groups and spawns them in the
 * scene while planning is off. Prepare must run first to build the groups; Update then releases
 * one group every groups_interval seconds. Spawned persons are tracked until RemovePerson drops
 * them, and once every group is out and no person is left, the day ends through GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Group
{
	// How many persons of each kind
	public int kids;
	public int teens;
	public int adults;
}

public class PersonManager : MonoBehaviour {

	public static PersonManager instance = null;
	public GameObject personPrefab;
	[HideInInspector]
	public bool doneGroups = false;
	List<Person> persons = new List<Person>();
	List<Group> groups = new List<Group> ();
	int currentGroup;
	float currentTime;

	void Awake () {
		instance = this;
	}

	public void Prepare() {
		groups.Clear ();
		currentGroup = 0;
		int day = GameManager.instance.day;
		int[,] days_waves = GameConfig.days_waves;

		// Generate groups
		for (int i = 0; i < days_waves[day - 1, 0]; i++) {
			groups.Add (new Group ());
		}

		// Kids
		for (int i = 0; i < days_waves[day - 1, 1]; i++) {
			// Random.value can reach 1, so 0.99 keeps the index below Count. With 4 groups the
			// largest index is floor(3.96) = 3.
			groups [Mathf.FloorToInt (Random.value * 0.99f * groups.Count)].kids++;
		}

		// Teens
		for (int i = 0; i < days_waves[day - 1, 2]; i++) {
			groups [Mathf.FloorToInt (Random.value * 0.99f * groups.Count)].teens++;
		}

		// Adults
		for (int i = 0; i < days_waves[day - 1, 3]; i++) {
			groups[Mathf.FloorToInt(Random.value * 0.99f * groups.Count)].adults++;
		}

		doneGroups = false;
		// Starting at the interval makes the first group spawn on the first frame after planning
		// ends.
		currentTime = GameConfig.groups_interval;
	}

	void Update () {
		if (!GameManager.instance.planing && currentGroup < groups.Count) {
			currentTime += Time.deltaTime;
			if (currentTime >= GameConfig.groups_interval) {
				int count = 0;
				// Kids
				for (int i = 0; i < groups [currentGroup].kids; i++) {
					AddPerson (Random.value < 0.5 ? PersonType.KidFemale : PersonType.KidMale, count);
					count++;
				}
				// Adults
				for (int i = 0; i < groups [currentGroup].adults; i++) {
					AddPerson (Random.value < 0.5 ? PersonType.AdultFemale : PersonType.AdultMale, count);
					count++;
				}
				// Teens
				for (int i = 0; i < groups [currentGroup].teens; i++) {
					AddPerson (Random.value < 0.5 ? PersonType.TeenFemale : PersonType.TeenMale, count);
					count++;
				}
				currentTime = 0;
				currentGroup++;
				if (currentGroup >= groups.Count) {
					doneGroups = true;
				}
			}
		}

		// End day and skip to next wave
		if (!GameManager.instance.planing && persons.Count <= 0 && doneGroups) {
			GameManager.instance.GoToPlaning ();
		}
	}

	void AddPerson(PersonType t, int order) {
		GameObject obj = Instantiate (personPrefab);
		// Members of a group line up 80 units apart to the left; order 2 spawns 160 units behind
		// the manager.
		obj.transform.position = new Vector3 (transform.position.x - order * 80, transform.position.y, transform.position.z);
		Person person = obj.GetComponent<Person>();
		person.type = t;
		persons.Add (person);
	}

	public void RemovePerson(Person person) {
		persons.Remove (person);
		Destroy (person.gameObject);
	}
}
