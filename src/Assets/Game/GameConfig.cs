using UnityEngine;

public class GameConfig : MonoBehaviour {

	// Game values
	public static int gameSizeX = 5000;
	public static int gameSizeY = 3000;

	// Camera
	public static int zoomStart = 900; // orthographicSize start value
	public static int zoomMin = 300; // orthographicSize min value
	/// <summary>
	/// gameSizeY / 2 uses integer division and gives 1500. Static initializers run in textual
	/// order, so zoomMax must stay above zoomStep. zoomStep is (1500 - 300) / 10 = 120.
	/// </summary>
	public static float zoomMax = gameSizeY / 2; // orthographicSize max value
	public static float zoomStep = (zoomMax - zoomMin) / 10; // orthographicSize step value when zooming

	// Interactive
	public static float dragTolerance = 5f; // how much you have to drag before it's considered a drag
	/// <summary>
	/// 0 makes UpdateCamera snap to the target in one frame.
	/// </summary>
	public static float dragSpeed = 0; // speed when it's a drag (how fast it moves to the new position in seconds)
	public static float adjustSpeed = 0.5f; // speed when the camera returns to be within bounds (after dragging)
	public static float interactiveSpeed = 1.5f; // speed for move to individual points
	public static float interactiveSpeedZoom = 1.5f; // speed for zoom to individual points
	public static float dragSpeedZoom = 0.1f; // speed when zooming in and out

	// Game
	public static int gameSpeed = 1;
	public static int money_start = 180;
	public static int money_goal = 3000;
	public static int days_total = 7;
	public static int groups_interval = 10;
	public static int person_distance = 100;

	// Groups
	public static int[,] days_waves = { {2, 4, 0, 0},
		{ 4, 6, 2, 0 }, { 6, 8, 4, 2 }, { 8, 10, 6, 4 },
		{ 10, 10, 8, 6 }, { 12, 10, 10, 8 }, { 14, 12, 12, 12 }
	};

	// Persons
	public static int person_walkSpeed = 100;
	/// <summary>
	/// This is negative so that running persons translate to the left.
	/// </summary>
	public static int person_runSpeed = -200;

	public static int person_kidTotalFear = 5;
	public static int person_kidMoney = 15;

	public static int person_teenTotalFear = 10;
	public static int person_teenMoney = 30;

	public static int person_adultTotalFear = 15;
	public static int person_adultMoney = 45;

	// Props
	public static int prop_smallFear = 1;
	public static int prop_smallDuration = 1;
	public static int prop_smallCooldown = 10;
	public static int prop_smallPrice = 20;
	public static int prop_smallMaxUsed = 10;

	public static int prop_mediumFear = 3;
	public static int prop_mediumDuration = 1;
	public static int prop_mediumCooldown = 10;
	public static int prop_mediumPrice = 40;
	public static int prop_mediumMaxUsed = 10;

	public static int prop_bigFear = 5;
	public static int prop_bigDuration = 1;
	public static int prop_bigCooldown = 10;
	public static int prop_bigPrice = 60;
	public static int prop_bigMaxUsed = 10;

	public static int prop_bossFear = 20;
	public static int prop_bossDuration = 2;
	public static int prop_bossCooldown = 400;
	public static int prop_bossPrice = 0;
	public static int prop_bossMaxUsed = 10000;

	// Room
	public static int room_size = 600;
	public static int room_fear = 1;
	public static int room_price = 100;

}
