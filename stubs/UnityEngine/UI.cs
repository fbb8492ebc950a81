// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): components
// hold what is set on them; a Button or Toggle event fires when the host invokes it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : MonoBehaviour
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on;

		/// <summary>Setting a new value fires onValueChanged.</summary>
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		/// <summary>
		/// A plain stored field in this stub; in Unity, normalizedPosition is a property that moves
		/// the content when set and is computed from the content's layout when read.
		/// </summary>
		public Vector2 normalizedPosition;
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

		public Vector2 spacing;
		public Constraint constraint;
		public int constraintCount;
	}

	public abstract class HorizontalOrVerticalLayoutGroup : MonoBehaviour
	{
		public float spacing;
		public TextAnchor childAlignment;
		public bool childControlWidth, childControlHeight, childForceExpandWidth, childForceExpandHeight;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine.SceneManagement { }
