// Stand-in for the controls of Unity's UI (UnityEngine.UI.Selectable, Button, Toggle, InputField,
// Dropdown, ScrollRect): they hold their state and fire their events when it changes, as Unity
// does, and draw nothing. A Button is pressed by invoking its onClick; the player's
// `type Path text` command types into an InputField; Toggle and InputField tell `show` their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		readonly ButtonClickedEvent clicked = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return clicked; } }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public readonly ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		/// <summary>Fires onValueChanged when the value changes.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}
		public void SetIsOnWithoutNotify(bool value) { on = value; }

		internal override string Describe() { return "Toggle: " + (on ? "on" : "off"); }
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard = 0, Autocorrected = 1, IntegerNumber = 2, DecimalNumber = 3, Alphanumeric = 4, Name = 5, EmailAddress = 6, Password = 7, Pin = 8, Custom = 9 }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		public readonly OnChangeEvent onValueChanged = new OnChangeEvent();
		public readonly SubmitEvent onEndEdit = new SubmitEvent();
		string value = "";

		public int characterLimit { get; set; }
		/// <summary>Held; typing into a number field keeps only what such a field accepts.</summary>
		public ContentType contentType { get; set; }

		/// <summary>Cut to characterLimit (0: no limit); fires onValueChanged when the text changes.</summary>
		public string text
		{
			get { return value; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == this.value) return;
				this.value = v;
				onValueChanged.Invoke(v);
			}
		}

		/// <summary>The player's `type` command: the text as typed, then the end of the edit.</summary>
		internal override bool TypeText(string typed)
		{
			if (!enabled || !interactable) return false;
			text = Accepted(typed);
			onEndEdit.Invoke(value);
			return true;
		}

		/// <summary>What a number field keeps of typed text: digits, a leading minus, one point for a decimal.</summary>
		string Accepted(string typed)
		{
			if (contentType != ContentType.IntegerNumber && contentType != ContentType.DecimalNumber) return typed;
			System.Text.StringBuilder kept = new System.Text.StringBuilder();
			bool point = false;
			foreach (char ch in typed)
			{
				if (char.IsDigit(ch) || (ch == '-' && kept.Length == 0)) kept.Append(ch);
				else if (ch == '.' && contentType == ContentType.DecimalNumber && !point) { kept.Append(ch); point = true; }
			}
			return kept.ToString();
		}

		internal override string Describe() { return "InputField: \"" + Graphic.OneLine(value) + "\""; }
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public string text { get; set; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		/// <summary>The Text that shows the chosen option; a serialized reference, so the player's
		/// wiring gives it a child object.</summary>
		public Text captionText;
		public readonly DropdownEvent onValueChanged = new DropdownEvent();
		List<OptionData> optionList = new List<OptionData>();
		int chosen;

		public List<OptionData> options { get { return optionList; } }

		/// <summary>Clamped to the options; fires onValueChanged when it changes.</summary>
		public int value
		{
			get { return chosen; }
			set
			{
				if (value == chosen || optionList.Count == 0) return;
				chosen = Mathf.Clamp(value, 0, optionList.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(chosen);
			}
		}

		public void AddOptions(List<string> texts)
		{
			foreach (string t in texts) optionList.Add(new OptionData(t));
			RefreshShownValue();
		}
		public void ClearOptions()
		{
			optionList.Clear();
			chosen = 0;
			RefreshShownValue();
		}

		/// <summary>The chosen option, then all of them.</summary>
		internal override string Describe()
		{
			if (optionList.Count == 0) return null;
			List<string> texts = new List<string>();
			foreach (OptionData o in optionList) texts.Add(o.text);
			return "Dropdown: \"" + optionList[Mathf.Clamp(chosen, 0, optionList.Count - 1)].text + "\" of " + string.Join(" | ", texts);
		}

		/// <summary>Puts the chosen option's text in captionText.</summary>
		public void RefreshShownValue()
		{
			if (captionText == null) return;
			captionText.text = optionList.Count == 0 ? "" : optionList[Mathf.Clamp(chosen, 0, optionList.Count - 1)].text;
		}
	}

	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		/// <summary>The scrolled content; a serialized reference, so the player's wiring gives it a child object.</summary>
		public RectTransform content;
		public readonly ScrollRectEvent onValueChanged = new ScrollRectEvent();
		Vector2 normalized = new Vector2(0f, 1f);

		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public Vector2 velocity { get; set; }

		/// <summary>Held as set (0..1 is the scrolled range); fires onValueChanged when it changes.</summary>
		public Vector2 normalizedPosition
		{
			get { return normalized; }
			set
			{
				if (value.x == normalized.x && value.y == normalized.y) return;
				normalized = value;
				onValueChanged.Invoke(normalized);
			}
		}
		public float horizontalNormalizedPosition
		{
			get { return normalized.x; }
			set { normalizedPosition = new Vector2(value, normalized.y); }
		}
		public float verticalNormalizedPosition
		{
			get { return normalized.y; }
			set { normalizedPosition = new Vector2(normalized.x, value); }
		}

		/// <summary>Nothing to lay out: the stand-in draws nothing.</summary>
		public void GraphicUpdateComplete() { }
	}
}
