/*
 * Reads text commands from standard input and turns each one into input state on the stub engine,
 * then advances the game by whole frames of fixed length. Main registers the levels, loads the
 * chosen one and runs one frame, then loops over the input until the quit event fires or the input
 * ends. Command sets the keys, the pointer or the wheel, runs frames through Run, and resets what
 * it set. Show prints the camera, the active Canvas tree and each on-screen sprite or text that
 * can be seen. Bad input is reported and the loop continues.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The host, in Unity's place: loads the level, runs the frames, turns typed commands into input and prints what the screen shows.
public static class Program {

	/// <summary>
	/// Thirty frames per second; every frame advances game time by 1/30 s, scaled by
	/// Time.timeScale.
	/// </summary>
	const float frameTime = 1f / 30;
	static bool quit;

	static void Main(string[] args) {
		Application.levels = Scene.levels;
		Application.quitting += () => quit = true;
		// The optional first argument is an index into Scene.levels: 0 loads the game and 1 the
		// animation preview.
		Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
		Run(0);
		Console.WriteLine("Commands: wait S, key K S, click X Y, drag X1 Y1 X2 Y2, scroll D, press NAME, show");
		string line;
		// ReadLine gives null at the end of the input, which ends the loop just as a quit does.
		while (!quit && (line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine("? " + line + ": " + e.Message);
			}
		}
	}

	// Runs one command, and at least one frame with it.
	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "") {
		case "wait":
			Run(Number(words, 1));
			break;
		case "key":
			// An unknown key name makes Enum.Parse throw an ArgumentException, which Main catches;
			// the key is held for the given seconds and then released.
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
			Input.keys.Add(key);
			Run(Number(words, 2));
			Input.keys.Remove(key);
			break;
		case "click":
			Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
			Input.mouseHeld = true;
			Run(0);
			// Release, and a frame more for the screen to show what the click did
			Input.mouseHeld = false;
			// Two frames: the first sees the button just released, and the second shows its
			// result.
			Run(2 * frameTime);
			break;
		case "drag":
			float x1 = Number(words, 1), y1 = Number(words, 2), x2 = Number(words, 3), y2 = Number(words, 4);
			Input.mouseHeld = true;
			for (int step = 0; step <= 5; step++) {
				// Six points from start to end; for a drag from 0 0 to 100 50 the pointer visits x
				// 0, 20, 40, 60, 80, 100 and y 0, 10, 20, 30, 40, 50, with the button held
				// throughout.
				Input.mousePosition = new Vector3(x1 + (x2 - x1) * step / 5, y1 + (y2 - y1) * step / 5, 0);
				Run(0);
			}
			Input.mouseHeld = false;
			Run(2 * frameTime);
			break;
		case "scroll":
			Input.mouseScrollDelta = new Vector2(0, Number(words, 1));
			Run(0);
			// The wheel delta lasts exactly one frame.
			Input.mouseScrollDelta = Vector2.zero;
			break;
		case "press":
			GameObject obj = GameObject.Find(words[1]);
			if (obj == null || obj.GetComponent<Button>() == null) {
				throw new ArgumentException("no button " + words[1] + " on the screen");
			}
			// Calls the button's listeners directly, with no pointer position; Find only returns
			// an active object, so a button on a hidden panel cannot be pressed.
			obj.GetComponent<Button>().onClick.Invoke();
			Run(0);
			break;
		case "show":
			Run(0);
			Show();
			break;
		default:
			throw new ArgumentException("unknown command");
		}
	}

	// Runs frames for the given seconds, at least one.
	static void Run(float seconds) {
		// frame == 0 forces the first frame. "wait 0.1" gives round(3) = 3 frames, and "wait 0.01"
		// rounds to 0 but still runs 1 frame.
		for (int frame = 0; frame == 0 || frame < Math.Round(seconds / frameTime); frame++) {
			Application.RunFrame(frameTime);
		}
	}

	static float Number(string[] words, int index) {
		// A missing word throws IndexOutOfRangeException and a malformed number throws
		// FormatException; Main catches both. The invariant culture always reads "1.5" with a
		// point.
		return float.Parse(words[index], CultureInfo.InvariantCulture);
	}

	// Prints the camera, the visible UI and each world object on the screen that draws something.
	static void Show() {
		Camera camera = Camera.main;
		Console.WriteLine("Camera at " + Numbers(camera.transform.position.x, camera.transform.position.y) + ", size " + Numbers(camera.orthographicSize));
		GameObject canvas = GameObject.Find("Canvas");
		if (canvas != null) {
			// Prints the Canvas's children, not the Canvas itself.
			foreach (Transform ui in canvas.transform) {
				ShowUI(ui, "");
			}
		}
		foreach (SpriteRenderer renderer in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()) {
			if (renderer.enabled && renderer.sprite != null) {
				ShowObject(renderer, renderer.sprite.name, renderer.color);
			}
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>()) {
			if (!string.IsNullOrEmpty(text.text)) {
				ShowObject(text, "\"" + text.text + "\"", text.color);
			}
		}
	}

	static void ShowUI(Transform ui, string indent) {
		// An inactive object is skipped together with its whole subtree.
		if (ui.gameObject.activeInHierarchy) {
			Text text = ui.GetComponent<Text>();
			Console.WriteLine(indent + (text == null ? "[" + ui.gameObject.name + "]" : ui.gameObject.name + ": " + text.text));
			foreach (Transform child in ui) {
				ShowUI(child, indent + "  ");
			}
		}
	}

	static void ShowObject(Component part, string looks, Color color) {
		Vector3 screen = Camera.main.WorldToScreenPoint(part.transform.position);
		// Skips anything outside the 1280 by 720 screen and anything fully transparent.
		if (screen.x < 0 || screen.x > 1280 || screen.y < 0 || screen.y > 720 || color.a <= 0) {
			return;
		}
		string line = part.gameObject.name + " at " + Numbers(screen.x, screen.y) + ": " + looks;
		// The colour is printed only when it differs from opaque white.
		if (color.r != 1 || color.g != 1 || color.b != 1 || color.a != 1) {
			line += ", colour " + Numbers(color.r, color.g, color.b, color.a);
		}
		Animator animator = part.GetComponent<Animator>();
		if (animator != null) {
			line += ", " + animator.runtimeAnimatorController.name + " AnimState " + animator.GetInteger("AnimState");
		}
		if (part.transform.localScale.x != 1 || part.transform.localScale.y != 1) {
			line += ", scale " + Numbers(part.transform.localScale.x, part.transform.localScale.y);
		}
		Console.WriteLine(line);
	}

	static string Numbers(params float[] numbers) {
		// "0.##" keeps at most two decimals and drops trailing zeros: 2 becomes "2", 1.5 becomes
		// "1.5" and 0.333 becomes "0.33".
		return string.Join(" ", Array.ConvertAll(numbers, n => n.ToString("0.##", CultureInfo.InvariantCulture)));
	}
}
