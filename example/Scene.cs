/*
 * Builds each level's objects in code, in creation order, and returns nothing;
 * Application.LoadLevel calls the function at the requested index. Make creates an object and
 * places it at an offset from its parent. Art and Controller create assets that carry only a name.
 * The game level wires the UI buttons to manager methods, hides the panels, sets up a parentless
 * person template and three prefab templates, and lays the rooms out in a row. Each room gets a
 * buy button and three prop buttons, and the first room also gets the boss prop. The preview level
 * has only a camera and one animated person.
 */
using UnityEngine;
using UnityEngine.UI;

// Lays out the levels in code, as the game's Unity scene would hold them; the art is blank placeholders, named only.
public static class Scene {

	/// <summary>
	/// The position in this array is the level number passed to Application.LoadLevel.
	/// </summary>
	public static System.Action[] levels = { Game, Preview };

	// Level 0: the game.
	static void Game() {
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographic = true;
		camera.AddComponent<CameraLogic>();

		GameManager gameManager = Make("Game Manager", null, 0, 0).AddComponent<GameManager>();

		// The UI, with its panels hidden at the start
		UIManager ui = Make("UI Manager", null, 0, 0).AddComponent<UIManager>();
		ui.propBuyButton = Art("buy_button");
		ui.propRepairButton = Art("repair_button");
		ui.propUseButton = Art("use_button");
		GameObject canvas = Make("Canvas", null, 0, 0);
		ui.moneyText = UIText(canvas, "Money", "").GetComponent<Text>();
		ui.daysText = UIText(canvas, "Day", "").GetComponent<Text>();
		// This binds to the gameManager instance, so the Game Manager has to be created before
		// this line.
		ui.readyButton = UIButton(canvas, "Ready", gameManager.EndPlaning);
		ui.menuButton = UIButton(canvas, "Menu", ui.ShowMenuPanel);
		// The goal text is built once from the GameConfig values at layout time.
		ui.objectivePanel = UIText(canvas, "Objective panel", "Scare the visitors and earn $" + GameConfig.money_goal + " in " + GameConfig.days_total + " days.");
		// The buttons are children of their panel, so hiding the panel also hides them.
		UIButton(ui.objectivePanel, "Start", ui.StartGame);
		ui.menuPanel = UIText(canvas, "Menu panel", "Paused");
		UIButton(ui.menuPanel, "Resume", ui.ResumeGame);
		UIButton(ui.menuPanel, "Restart", ui.RestartGame);
		UIButton(ui.menuPanel, "Exit", ui.ExitGame);
		ui.repairPanel = UIText(canvas, "Repair panel", "A prop broke: click it while planning to repair it for half its price.");
		UIButton(ui.repairPanel, "OK", ui.ResumeGame);
		ui.gameOverPanel = UIText(canvas, "GameOver panel", "Game over");
		ui.victoryPanel = UIText(canvas, "Victory panel", "Victory!");
		// The game-over and victory panels get the same Restart and Exit buttons.
		foreach (GameObject panel in new GameObject[] { ui.gameOverPanel, ui.victoryPanel }) {
			UIButton(panel, "Restart", ui.RestartGame);
			UIButton(panel, "Exit", ui.ExitGame);
		}
		// The panels are hidden only after their buttons are added; each button stays active
		// itself but is hidden through its parent.
		foreach (GameObject panel in new GameObject[] { ui.objectivePanel, ui.menuPanel, ui.repairPanel, ui.gameOverPanel, ui.victoryPanel }) {
			panel.SetActive(false);
		}

		// The visitors come in from the left of the first room
		GameObject person = new GameObject("Person") { tag = "Persons", isPrefab = true };
		// Given no parent, the isPrefab flag makes this template inactive in the hierarchy, so it
		// is not found, updated or shown; only the manager holds it, as personPrefab.
		person.AddComponent<SpriteRenderer>().sprite = Art("person");
		person.AddComponent<Animator>();
		Person personScript = person.AddComponent<Person>();
		personScript.kidMale = Controller("kid_male");
		personScript.kidFemale = Controller("kid_female");
		personScript.teenMale = Controller("teen_male");
		personScript.teenFemale = Controller("teen_female");
		personScript.adultMale = Controller("adult_male");
		personScript.adultFemale = Controller("adult_female");
		// The fear levels from 1 to 4 run green, yellow, orange, red.
		personScript.fear1 = new Color(0, 1, 0, 1);
		personScript.fear2 = new Color(1, 1, 0, 1);
		personScript.fear3 = new Color(1, 0.5f, 0, 1);
		personScript.fear4 = new Color(1, 0, 0, 1);
		// The fear sign and money text templates are also parentless prefabs, so they too stay
		// inactive.
		personScript.fearSignPrefab = new GameObject("Fear sign") { isPrefab = true };
		personScript.fearSignPrefab.AddComponent<SpriteRenderer>().sprite = Art("fear_sign");
		personScript.textPrefab = new GameObject("Money text") { isPrefab = true };
		personScript.textPrefab.AddComponent<TextMesh>();
		Make("Person Manager", null, -100, 100).AddComponent<PersonManager>().personPrefab = person;

		// The rooms side by side; the first one is bought and has the boss
		for (int i = 0; i < GameConfig.gameSizeX / GameConfig.room_size; i++) {
			// Room i sits at x = i × room_size, so the rooms touch edge to edge; with a room_size
			// of 600, for example, they would sit at 0, 600, 1200 and so on.
			GameObject room = Make("Room " + (i + 1), null, i * GameConfig.room_size, 0);
			room.AddComponent<SpriteRenderer>();
			Room roomScript = room.AddComponent<Room>();
			roomScript.emptyImage = Art("room_empty");
			roomScript.activeImage = Art("room_active");
			// Only the first room starts out bought.
			roomScript.bought = i == 0;
			GameObject roomButton = Make("Room button", room, 300, 300);
			roomButton.AddComponent<SpriteRenderer>().sprite = Art("room_button");
			// The click area is a 100 by 100 box centred on the button, 300 right of and 300 above
			// the room's origin.
			roomButton.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
			roomButton.AddComponent<RoomButton>();
			Make("Price", roomButton, 0, -70).AddComponent<TextMesh>();
			AddProp(room, PropType.Small, 150, 150, false);
			AddProp(room, PropType.Medium, 300, 150, false);
			AddProp(room, PropType.Big, 450, 150, false);
			if (i == 0) {
				// The boss exists only in the first room and is bought from the start.
				AddProp(room, PropType.Boss, 300, 450, true);
			}
		}
	}

	// Level 1: the animation preview.
	static void Preview() {
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Camera view = camera.AddComponent<Camera>();
		view.orthographic = true;
		// 360 is half the 720-pixel screen height, so one world unit equals one screen pixel.
		view.orthographicSize = 360;
		GameObject person = Make("Person", null, 0, 0);
		person.AddComponent<SpriteRenderer>().sprite = Art("person");
		person.AddComponent<Animator>().runtimeAnimatorController = Controller("kid_male");
		person.AddComponent<TestAnimations>();
	}

	// A prop's button, holding the prop, the price and the cooldown bar.
	static void AddProp(GameObject room, PropType type, float x, float y, bool bought) {
		// The enum value's name gives names such as "Small button" and "Boss prop", and clips such
		// as "scare_Small".
		GameObject button = Make(type + " button", room, x, y);
		button.AddComponent<SpriteRenderer>();
		button.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
		button.AddComponent<AudioSource>().clip = new AudioClip { name = "scare_" + type };
		button.AddComponent<PropButton>();
		// The prop sits 120 above its button, the price 60 below it, and the cooldown bar 50 above
		// it with its fill at the bar's centre.
		GameObject prop = Make(type + " prop", button, 0, 120);
		prop.tag = "Props";
		prop.AddComponent<SpriteRenderer>().sprite = Art("prop_" + type);
		Prop propScript = prop.AddComponent<Prop>();
		propScript.type = type;
		propScript.bought = bought;
		Make("Price", button, 0, -60).AddComponent<TextMesh>();
		GameObject bar = Make("Bar", button, 0, 50);
		bar.AddComponent<SpriteRenderer>().sprite = Art("bar_back");
		GameObject fill = Make("Fill", bar, 0, 0);
		fill.AddComponent<SpriteRenderer>().sprite = Art("bar_fill");
		fill.AddComponent<FillBar>();
	}

	// A UI object holding a text: a label, or a panel with its message.
	static GameObject UIText(GameObject parent, string name, string text) {
		GameObject panel = Make(name, parent, 0, 0);
		panel.AddComponent<Text>().text = text;
		return panel;
	}

	static Button UIButton(GameObject parent, string name, System.Action onClick) {
		Button button = Make(name, parent, 0, 0).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	// An object at the given offset from its parent.
	static GameObject Make(string name, GameObject parent, float x, float y) {
		GameObject obj = new GameObject(name);
		Vector3 position = new Vector3(x, y, 0);
		if (parent != null) {
			obj.transform.parent = parent.transform;
			// The parent's world position plus the offset: a child at (300, 300) in a room at
			// (600, 0) lands at (900, 300).
			position = parent.transform.position + position;
		}
		obj.transform.position = position;
		return obj;
	}

	static Sprite Art(string name) {
		return new Sprite { name = name };
	}

	static RuntimeAnimatorController Controller(string name) {
		return new RuntimeAnimatorController { name = name };
	}
}
