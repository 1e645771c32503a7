using UnityEngine;

/// <summary>
/// Reads keyboard, drag, pinch and scroll input, queues a target position or zoom, and eases the
/// main camera towards it. BoundCamera then keeps the view inside the game area.
/// </summary>
public class CameraLogic : MonoBehaviour {

	bool zoomCamera;
	float cameraZoom;
	float oldCameraZoom;
	float zoomSpeed;
	bool moveCamera;
	Vector2 cameraPos;
	Vector2 oldCameraPos;
	float cameraSpeed;

	Vector2 dragStartPos;
	int dragFingerId;
	bool pressed, hasMoved;

	float pinchDistance;

	public void Start(){
		Camera.main.orthographic = true;
		Camera.main.orthographicSize = GameConfig.zoomStart;
		Camera.main.transform.position = new Vector3 (GameConfig.gameSizeX / 2, GameConfig.zoomStart, Camera.main.transform.position.z);
		moveCamera = false;
		zoomCamera = false;
		pressed = false;
	}

	void LateUpdate () {

		// Only check for input if it's not locked (like when paused)
		if (!UIManager.instance.cameraLock && !UIManager.instance.uiClicked) {

			// Check for keyboard input
			Vector2 v = new Vector2 ();
			if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow)) {
				v.x = -1;
			} else if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow)) {
				v.x = 1;
			}
			if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow)) {
				v.y = -1;
			} else if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow)) {
				v.y = 1;
			}
			if (v != Vector2.zero) {
				// Pan speed scales with orthographicSize, so each key covers about the same screen
				// fraction at any zoom. At size 900 it moves 1800 world units per second.
				MoveCamera ((Vector2)Camera.main.transform.position + (v * Camera.main.orthographicSize * Time.deltaTime * 2), GameConfig.dragSpeed);
			}

			// Dragging
			if (Input.touchCount == 1 || Input.GetMouseButton (0) || Input.GetMouseButtonUp (0)) {
				// Get values from the correct input method (touch or mouse)
				Vector2 currentMousePos = Input.touchCount == 1 ? Input.GetTouch (0).position : (Vector2)Input.mousePosition;
				bool isInputDown = Input.touchCount == 1 ? Input.GetTouch (0).phase == TouchPhase.Began : Input.GetMouseButtonDown (0);
				bool isInputUp = Input.touchCount == 1 ? Input.GetTouch (0).phase == TouchPhase.Ended : Input.GetMouseButtonUp (0);
				// Use finger id for multitouch detecting (this is to avoid problems for example when you move with the fingers, pause, and release)
				int currentFingerId = Input.touchCount == 1 ? Input.GetTouch (0).fingerId : -1;

				// Set first click
				if (isInputDown) {
					// Mouse input always uses finger id -1, so it never matches a real touch id.
					dragFingerId = currentFingerId;
					dragStartPos = currentMousePos;

					hasMoved = false;
					pressed = true;
				}

				// If the finger id is wrong, end
				if (pressed == true && dragFingerId != currentFingerId) {
					pressed = false;
				}

				// Check if it has moved enough in length to be considered as a drag and should count as moving
				float dragValue = Vector2.Distance (currentMousePos, dragStartPos);
				bool checkDrag = dragValue >= GameConfig.dragTolerance;

				// Move camera in that direction with set speed
				if (checkDrag && pressed) {
					hasMoved = true;
					Vector2 dragToPoint = Camera.main.ScreenToWorldPoint (currentMousePos) - Camera.main.ScreenToWorldPoint (dragStartPos);
					MoveCamera ((Vector2)Camera.main.transform.position - dragToPoint, GameConfig.dragSpeed);
					// Resetting the start point makes each frame move only by the new delta.
					// Because dragSpeed is 0, the camera has already jumped, so the next
					// ScreenToWorldPoint uses the new position.
					dragStartPos = currentMousePos;
				}

				// Check for click
				if (isInputUp && !hasMoved && pressed) {
					pressed = false;
					currentMousePos = Input.touchCount == 1 ? Input.GetTouch (0).position : (Vector2)Input.mousePosition;
					Ray ray = Camera.main.ScreenPointToRay (currentMousePos);
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction);
					// If clicked, send a message to the object and it should handle it
					if (hit) {
						// BroadcastMessage reaches the hit object and all its children.
						hit.transform.gameObject.BroadcastMessage ("Click");
					}
				}
			} else {
				// Without touch or mouse input, a leftover press is dropped so a later release
				// cannot count as a click.
				pressed = false;
			}

			// Scrolling (with support for touch screen movement)
			float scrollValue = 0f;
			if (Input.touchCount == 2) {
				// Store both touches.
				Touch touchZero = Input.GetTouch (0);
				Touch touchOne = Input.GetTouch (1);

				if (touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began) {
					// A new touch resets the baseline so the first Moved frame does not zoom by
					// the whole finger gap.
					pinchDistance = Vector2.Distance (touchZero.position, touchOne.position);
				} else if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved) {
					float newPinchDistance = Vector2.Distance (touchZero.position, touchOne.position);
					float diff = Mathf.Abs (newPinchDistance - pinchDistance);
					if (newPinchDistance > pinchDistance) {
						// Every 40 pixels of pinch change equals one scroll notch. For example, 20
						// px gives 0.5, and the result is clamped to ±1 later.
						scrollValue = diff / 40;
					} else if (newPinchDistance < pinchDistance) {
						scrollValue = -(diff / 40);
					}
					pinchDistance = newPinchDistance;
				}
			} else if (Input.GetKey (KeyCode.Z)) {
				scrollValue = -1;
			} else if (Input.GetKey (KeyCode.X)) {
				scrollValue = 1;
			} else {
				scrollValue = Input.mouseScrollDelta.y;
			}

			if (scrollValue != 0) {
				scrollValue = Mathf.Clamp (scrollValue, -1, 1);
				// Positive scroll lowers orthographicSize, which zooms in. Each notch is zoomStep,
				// which is 120 units.
				ZoomCamera (Camera.main.orthographicSize + (GameConfig.zoomStep * -scrollValue), GameConfig.dragSpeedZoom);
				BoundCamera ();
			}
		} else {
			pressed = false;
		}

		UpdateCamera ();
		// uiClicked blocks camera input for a single frame only, because it is cleared here every
		// frame.
		UIManager.instance.uiClicked = false;
	}

	/// <summary>
	/// The start zoom is kept so the easing step stays fixed, and the full change takes about
	/// `speed` seconds.
	/// </summary>
	public void ZoomCamera(float newZoom, float speed) {
		oldCameraZoom = Camera.main.orthographicSize;
		cameraZoom = newZoom;
		zoomSpeed = speed;
		zoomCamera = true;
	}

	public void MoveCamera (Vector2 newPos, float speed) {
		oldCameraPos = new Vector2 (Camera.main.transform.position.x, Camera.main.transform.position.y);
		cameraPos = newPos;
		cameraSpeed = speed;
		moveCamera = true;
	}

	void UpdateCamera() {
		
		// Move
		if (moveCamera) {
			Camera cam = Camera.main;
			Vector2 camPos = new Vector2 (cam.transform.position.x, cam.transform.position.y);

			Vector2 nextPos;
			float dist = Vector2.Distance (camPos, cameraPos);
			// Within 0.1 units, or with a speed of 0 or less, the camera snaps to the target and
			// stops.
			if (dist <= 0.1f) {
				nextPos = cameraPos;
				moveCamera = false;
			} else if (cameraSpeed <= 0) {
				nextPos = cameraPos;
				moveCamera = false;
			} else {
				// Step = total distance × deltaTime / speed. For example, 600 units at speed 0.1
				// move at 6000 units per second.
				nextPos = Vector2.MoveTowards (camPos,
					cameraPos,
					(Vector2.Distance (oldCameraPos, cameraPos) * Time.deltaTime * 1) / cameraSpeed);
			}

			cam.transform.position = new Vector3 (nextPos.x, nextPos.y, cam.transform.position.z);
			BoundCamera ();
		}

		// Zoom
		if (zoomCamera) {
			Camera cam = Camera.main;

			float nextZoom;
			float camZoom = cam.orthographicSize;

			float dist = Mathf.Abs (camZoom - cameraZoom);
			if (dist <= 0.1) {
				nextZoom = cameraZoom;
				zoomCamera = false;
			} else if (zoomSpeed <= 0) {
				nextZoom = cameraZoom;
				zoomCamera = false;
			} else {
				nextZoom = Mathf.MoveTowards (camZoom,
					cameraZoom,
					(Mathf.Abs (oldCameraZoom - cameraZoom) * Time.deltaTime * 1) / zoomSpeed);
			}
	
			cam.orthographicSize = nextZoom;
			// Bounds are reapplied after zooming because a larger size widens the view.
			BoundCamera ();
		}
	}

	/// <summary>
	/// Clamps size to zoomMin..zoomMax and keeps x inside 0..gameSizeX. It centres the camera if
	/// the view is wider than the game, and pins the bottom edge to y = 0.
	/// </summary>
	private void BoundCamera() {
		Camera cam = Camera.main;
		Vector2 camPos = new Vector2 (cam.transform.position.x, cam.transform.position.y);

		// OrthographicSize bounds
		if (Camera.main.orthographicSize < GameConfig.zoomMin) {
			Camera.main.orthographicSize = GameConfig.zoomMin;
		} else if (Camera.main.orthographicSize > GameConfig.zoomMax) {
			Camera.main.orthographicSize = GameConfig.zoomMax;
		}

		// Position bounds (if x '0' is on the left side, set the bounds to be where the background starts, and where it ends [width])
		float width = cam.orthographicSize * cam.aspect;
		float height = cam.orthographicSize;
		float left = camPos.x - width, right = camPos.x + width;
		// X check
		if (width > GameConfig.gameSizeX / 2) {
			camPos.x = GameConfig.gameSizeX / 2;
		} else if (left < 0) {
			camPos.x = width;
		} else if (right > GameConfig.gameSizeX) {
			camPos.x = GameConfig.gameSizeX - width;
		}

		// Y set
		camPos.y = height;

		cam.transform.position = new Vector3 (camPos.x, camPos.y, cam.transform.position.z);
	}
}
