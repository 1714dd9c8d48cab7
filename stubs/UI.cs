// Stand-in for the engine's UI and event system (namespaces UnityEngine.UI, UnityEngine.EventSystems):
// only the members that the game's scripts call and the host needs. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

	public class Image : Behaviour {

		public Sprite sprite;
	}

	public class Text : Behaviour {

		public string text = "";
	}

	public class Button : Behaviour, ISubmitHandler {

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public void OnSubmit (BaseEventData eventData) {
			if (enabled && gameObject.activeInHierarchy) onClick.Invoke ();
		}

		public class ButtonClickedEvent {

			readonly List<Action> calls = new List<Action> ();

			public void AddListener (Action call) {
				calls.Add (call);
			}

			public void Invoke () {
				foreach (Action call in calls) call ();
			}
		}
	}
}

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler {
	}

	public interface ISubmitHandler : IEventSystemHandler {

		void OnSubmit (BaseEventData eventData);
	}

	public class EventSystem {

		public static EventSystem current;
	}

	public class BaseEventData {
	}

	public class PointerEventData : BaseEventData {

		public PointerEventData (EventSystem eventSystem) {
		}
	}

	public static class ExecuteEvents {

		public delegate void EventFunction<T> (T handler, BaseEventData eventData);

		public static readonly EventFunction<ISubmitHandler> submitHandler = (handler, eventData) => handler.OnSubmit (eventData);

		/// <summary>
		/// Runs the event on each handler of the target; what a handler throws is printed and play goes on.
		/// </summary>
		public static bool Execute<T> (GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			if (target == null) return false;
			bool handled = false;
			foreach (Component component in target.components.ToArray ()) {
				if (component is T) {
					handled = true;
					try {
						functor ((T)(object)component, eventData);
					} catch (Exception e) {
						Engine.Error (e);
					}
				}
			}
			return handled;
		}
	}
}
