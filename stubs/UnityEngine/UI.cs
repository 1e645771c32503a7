// A stand-in for the Unity engine: UI buttons, whose clicks the host invokes, and UI texts.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) {
				listeners.Add(call);
			}

			public void Invoke() {
				foreach (Action call in listeners) {
					call();
				}
			}
		}
	}

	public class Text : Component {
		public string text;
	}
}
