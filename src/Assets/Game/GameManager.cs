/*
 * Holds the shared money, day and planning state that other components reach through the static
 * instance. EndPlaning starts a day's waves by preparing the person groups. GoToPlaning resets
 * every prop for the next day and advances the day; after the last day it shows victory or game
 * over depending on money.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance = null;
	public int money;
	public int day = 1;
	public bool planing = true;
	public bool boughtProp = false;
	public bool repairProp = false;

	void Awake () {
		instance = this;
		boughtProp = false;
		money = GameConfig.money_start;
		planing = true;
		day = 1;
	}
		
	public void GoToPlaning() {
		planing = true;
		foreach (GameObject prop in GameObject.FindGameObjectsWithTag("Props")) {
			Prop script = prop.GetComponent<Prop> ();
			script.Deactivate ();
			script.CheckBroken ();
			script.currentTime = script.cooldown;
		}
		day++;
		if (day > GameConfig.days_total) {
			if (money >= GameConfig.money_goal) {
				UIManager.instance.ShowVictoryPanel ();
			} else {
				UIManager.instance.ShowGameOverPanel ();
			}
		}
	}

	public void EndPlaning() {
		UIManager.instance.uiClicked = true;
		PersonManager.instance.Prepare ();
		planing = false;
	}
}
