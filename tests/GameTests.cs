/*
 * Drives the game as its host would, by feeding text commands to Program.Command, and checks the
 * resulting state of the game's managers, rooms, props and visitors. The constructor registers
 * Scene.levels with Application and loads level 0, so every test starts from a new layout. Click
 * turns an object's world position into a screen point with the main camera and sends it as a
 * click command, Child finds a room's child by name, and WaitForPlanning polls until the game is
 * planning again. Tests that change a static GameConfig value restore it in a finally block.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays the game out as the host does, and plays it through the host's commands.
public class GameTests {

	public GameTests() {
		Application.levels = Scene.levels;
		Application.LoadLevel(0);
		// LoadLevel sends no Start; Application.RunFrame sends it to each active script not yet
		// started, so this zero-length wait is what lets the level's scripts start before any test
		// acts.
		Do("wait 0");
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) {
			Program.Command(command);
		}
	}

	// Clicks where the object is on the screen.
	static void Click(GameObject obj) {
		Vector3 screen = Camera.main.WorldToScreenPoint(obj.transform.position);
		// Invariant culture keeps the decimal point as '.' whatever the machine's culture. With
		// the camera at an object's position, the object maps to the screen's centre, (640, 360).
		Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", screen.x, screen.y));
	}

	static GameObject Child(string room, string name) {
		foreach (Transform child in GameObject.Find(room).transform) {
			if (child.gameObject.name == name) {
				return child.gameObject;
			}
		}
		// A null result is meaningful: tests use it to show that a button has gone once its room
		// is bought.
		return null;
	}

	static GameObject[] Persons() {
		return GameObject.FindGameObjectsWithTag("Persons");
	}

	// Buys the first room's Small prop and starts the day.
	static void StartDay() {
		Do("press Start", "key A 1");
		Click(Child("Room 1", "Small button"));
		Do("press Ready");
	}

	static void WaitForPlanning() {
		// Gives up after 300 one-second waits without failing; a test whose day never ends then
		// fails on the assertions that follow.
		for (int i = 0; i < 300 && !GameManager.instance.planing; i++) {
			Do("wait 1");
		}
	}

	[Fact]
	public void StartShowsTheObjectiveWithTimeStoppedUntilPressed() {
		Assert.True(UIManager.instance.objectivePanel.activeInHierarchy);
		// The game opens with time stopped behind the objective panel.
		Assert.Equal(0, Time.timeScale);
		Do("press Start");
		Assert.False(UIManager.instance.objectivePanel.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsMoneyAndDayAndReadyOnceAPropIsBought() {
		Do("press Start");
		Assert.Equal("$180 / $3000", UIManager.instance.moneyText.text);
		Assert.Equal("Day 1 of 7", UIManager.instance.daysText.text);
		Click(Child("Room 4", "Room button"));
		Assert.Equal("$80 / $3000", UIManager.instance.moneyText.text);
		Assert.False(UIManager.instance.readyButton.gameObject.activeInHierarchy);
		Click(Child("Room 4", "Small button"));
		Assert.True(UIManager.instance.readyButton.gameObject.activeInHierarchy);
	}

	[Fact]
	public void CameraPansWithKeysAndDragWithinTheGameWidth() {
		Transform camera = Camera.main.transform;
		float halfWidth = Camera.main.orthographicSize * Camera.main.aspect;
		Do("press Start", "key D 0.2");
		float x = camera.position.x;
		Assert.True(x > GameConfig.gameSizeX / 2);
		Do("drag 600 360 700 360");
		// Each screen pixel spans 2 * halfWidth / 1280 world units, so dragging 100 pixels right
		// moves the camera left by that much; with size 5 and aspect 16/9 that is about 1.39
		// units. The last argument compares to one decimal place.
		Assert.Equal(x - 100 * 2 * halfWidth / 1280, camera.position.x, 1);
		Do("key A 5");
		// Held long enough, panning stops where the view's left edge meets x = 0.
		Assert.Equal(halfWidth, camera.position.x, 1);
		Do("key RightArrow 5");
		// And on the right, where the view's right edge meets gameSizeX.
		Assert.Equal(GameConfig.gameSizeX - halfWidth, camera.position.x, 1);
	}

	[Fact]
	public void WheelZoomsByStepsWithinTheLimits() {
		Do("press Start", "scroll 1", "wait 0.2");
		Assert.Equal(GameConfig.zoomStart - GameConfig.zoomStep, Camera.main.orthographicSize, 1);
		for (int i = 0; i < 10; i++) {
			Do("scroll 1", "wait 0.2");
		}
		// Ten more steps in overshoot the lower limit, so the size is held at zoomMin.
		Assert.Equal(GameConfig.zoomMin, Camera.main.orthographicSize);
		for (int i = 0; i < 15; i++) {
			Do("scroll -1", "wait 0.2");
		}
		// Fifteen steps out likewise end clamped at zoomMax.
		Assert.Equal(GameConfig.zoomMax, Camera.main.orthographicSize);
	}

	[Fact]
	public void ClickingARoomsButtonBuysTheRoom() {
		Room room = GameObject.Find("Room 4").GetComponent<Room>();
		Do("press Start");
		Click(Child("Room 4", "Room button"));
		Assert.True(room.bought);
		Assert.Equal(GameConfig.money_start - GameConfig.room_price, GameManager.instance.money);
		Assert.Null(Child("Room 4", "Room button"));
	}

	[Fact]
	public void ClickingAPropsButtonInABoughtRoomBuysTheProp() {
		Prop prop = Child("Room 1", "Small button").transform.GetComponentInChildren<Prop>();
		Do("press Start", "key A 1");
		Click(Child("Room 1", "Small button"));
		Assert.True(prop.bought);
		Assert.True(prop.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(GameConfig.money_start - GameConfig.prop_smallPrice, GameManager.instance.money);
	}

	[Fact]
	public void NothingIsBoughtWithoutTheMoneyOrTheRoom() {
		Do("press Start");
		Click(Child("Room 4", "Room button"));
		Click(Child("Room 5", "Room button"));
		Assert.False(GameObject.Find("Room 5").GetComponent<Room>().bought);
		Click(Child("Room 4", "Big button"));
		Click(Child("Room 4", "Medium button"));
		Click(Child("Room 5", "Small button"));
		Assert.False(Child("Room 4", "Medium button").transform.GetComponentInChildren<Prop>().bought);
		Assert.False(Child("Room 5", "Small button").transform.GetComponentInChildren<Prop>().bought);
		// Only Room 4 and its Big prop are paid for; the Medium prop and Room 5 are expected
		// refused for want of money, and Room 5's Small prop for want of a bought room.
		Assert.Equal(GameConfig.money_start - GameConfig.room_price - GameConfig.prop_bigPrice, GameManager.instance.money);
	}

	[Fact]
	public void NothingInTheWorldIsClickedWhileAPanelIsOpen() {
		// Start was never pressed, so the objective panel is still open and the click must not
		// reach Room 4.
		Click(Child("Room 4", "Room button"));
		Assert.False(GameObject.Find("Room 4").GetComponent<Room>().bought);
	}

	[Fact]
	public void ADaySendsItsVisitorsThroughAndEndsInTheNextDaysPlanning() {
		StartDay();
		Do("wait 11");
		GameObject[] persons = Persons();
		// The count expected on day one is the sum of entries 1 to 3 in the first row of
		// days_waves.
		Assert.Equal(GameConfig.days_waves[0, 1] + GameConfig.days_waves[0, 2] + GameConfig.days_waves[0, 3], persons.Length);
		float x = persons[0].transform.position.x;
		Do("wait 1");
		Assert.True(persons[0].transform.position.x > x);
		WaitForPlanning();
		Assert.Empty(Persons());
		Assert.Equal(2, GameManager.instance.day);
	}

	[Fact]
	public void APropUsedWhileAVisitorIsInItsRoomScaresItIntoPayingAndLeaving() {
		StartDay();
		// Waits, up to 200 times 0.1 seconds, for a visitor to be standing between x = 0 and 100.
		for (int i = 0; i < 200 && !Persons().Any(p => p.transform.position.x >= 0 && p.transform.position.x < 100); i++) {
			Do("wait 0.1");
		}
		GameObject person = Persons().First(p => p.transform.position.x >= 0);
		int money = GameManager.instance.money;
		Click(Child("Room 1", "Boss button"));
		// The visitor's payment shows as a floating text mesh.
		Assert.Contains(Object.FindObjectsOfType<TextMesh>(), text => text.text == "+$" + GameConfig.person_kidMoney);
		Assert.True(GameManager.instance.money >= money + GameConfig.person_kidMoney);
		Do("wait 3");
		Assert.DoesNotContain(person, Persons());
	}

	[Fact]
	public void APropCanNotBeUsedAgainWithinItsCooldown() {
		StartDay();
		Prop prop = Child("Room 1", "Small button").transform.GetComponentInChildren<Prop>();
		Click(Child("Room 1", "Small button"));
		Do("wait 2");
		Click(Child("Room 1", "Small button"));
		// The second click comes two seconds after the first; the prop's timer having reached 2
		// shows the second click did not restart it.
		Assert.True(prop.currentTime >= 2);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(-1, false)]
	public void TheLastDayEndsInVictoryAtTheGoalElseInGameOver(int overGoal, bool victory) {
		StartDay();
		// Jumps to the last day with money exactly at the goal (victory) or one below it (game
		// over).
		GameManager.instance.day = GameConfig.days_total;
		GameManager.instance.money = GameConfig.money_goal + overGoal;
		WaitForPlanning();
		Assert.Equal(victory, UIManager.instance.victoryPanel.activeInHierarchy);
		Assert.Equal(!victory, UIManager.instance.gameOverPanel.activeInHierarchy);
	}

	[Fact]
	public void APropUsedItsMaximumTimesBreaksAndIsRepairedForHalfItsPrice() {
		int maxUsed = GameConfig.prop_smallMaxUsed;
		// Lowered to one use so a single click wears the prop out; the level is reloaded after the
		// change because the constructor's load came before it.
		GameConfig.prop_smallMaxUsed = 1;
		try {
			Application.LoadLevel(0);
			Do("wait 0");
			StartDay();
			Prop prop = Child("Room 1", "Small button").transform.GetComponentInChildren<Prop>();
			Click(Child("Room 1", "Small button"));
			WaitForPlanning();
			Assert.True(prop.broken);
			Assert.True(UIManager.instance.repairPanel.activeInHierarchy);
			Do("press OK");
			int money = GameManager.instance.money;
			Click(Child("Room 1", "Small button"));
			Assert.False(prop.broken);
			Assert.Equal(money - GameConfig.prop_smallPrice / 2, GameManager.instance.money);
			// Unused, it stays whole; broken again, the panel doesn't show again
			Do("press Ready");
			WaitForPlanning();
			Assert.False(prop.broken);
			Do("press Ready");
			Click(Child("Room 1", "Small button"));
			WaitForPlanning();
			Assert.True(prop.broken);
			Assert.False(UIManager.instance.repairPanel.activeInHierarchy);
		} finally {
			// GameConfig is static and shared by every test, so the original value must come back
			// even when an assertion fails.
			GameConfig.prop_smallMaxUsed = maxUsed;
		}
	}

	[Fact]
	public void MenuPausesAndLocksTheCameraResumeUndoesItRestartLaysOutAnewExitQuits() {
		Transform camera = Camera.main.transform;
		Do("press Start", "press Menu");
		float x = camera.position.x;
		Do("drag 600 360 700 360");
		// While the menu is open time is stopped and the drag leaves the camera where it was.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, camera.position.x);
		Do("press Resume", "drag 600 360 700 360");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(x, camera.position.x);
		GameManager before = GameManager.instance;
		Do("press Menu", "press Restart");
		// Restart lays the level out again, so a different GameManager instance takes over.
		Assert.NotSame(before, GameManager.instance);
		Assert.True(UIManager.instance.objectivePanel.activeInHierarchy);
		bool quit = false;
		// Application.Quit raises this event, so the flag shows Exit reached it.
		Application.quitting += () => quit = true;
		Do("press Menu", "press Exit");
		Assert.True(quit);
	}

	[Fact]
	public void TheAnimationPreviewCyclesTheAnimState() {
		// Time runs at the host's start; the game's objective panel stopped it
		Time.timeScale = 1;
		Application.LoadLevel(1);
		Animator animator = Object.FindObjectsOfType<Animator>()[0];
		// Each 2.1-second wait should advance the state by one, and after 3 it wraps back to 0.
		foreach (int state in new int[] { 0, 1, 2, 3, 0 }) {
			Assert.Equal(state, animator.GetInteger("AnimState"));
			Do("wait 2.1");
		}
	}
}
