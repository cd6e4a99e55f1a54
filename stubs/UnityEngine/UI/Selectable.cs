// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, ToggleGroup and InputField: state and events fire as a click or an edit would fire them.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		/// <summary>interactable, and no CanvasGroup above turns interaction off.</summary>
		public virtual bool IsInteractable()
		{
			if (!interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled)
				{
					if (!g.interactable) return false;
				}
			}
			return true;
		}
	}

	/// <summary>A click is onClick.Invoke() (the host checks IsActive() and IsInteractable() first, as Unity's pointer does).</summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>A click sets isOn = !isOn. Setting isOn to a new value fires onValueChanged; while active in a group, turning one on turns the others off and the last one on stays on.</summary>
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private bool m_IsOn;
		[SerializeField] private ToggleGroup m_Group;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.toggles.Remove(this);
				m_Group = value;
				if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this);
				if (m_Group != null && m_IsOn) m_Group.NotifyToggleOn(this);
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				bool grouped = m_Group != null && IsActive();
				if (!value && grouped && !m_Group.AnyOtherOn(this)) return;
				m_IsOn = value;
				if (value && grouped) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(m_IsOn);
			}
		}
	}

	/// <summary>Keeps at most one of its toggles on.</summary>
	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();

		internal bool AnyOtherOn(Toggle t)
		{
			foreach (var o in toggles) if (o != t && o != null && o.isOn) return true;
			return false;
		}

		/// <summary>Turns the group's other toggles off (each fires its onValueChanged).</summary>
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (var o in toggles.ToArray())
				if (o != toggle && o != null) o.isOn = false;
		}
	}

	/// <summary>An edit ends with onEndEdit.Invoke(text), as the host's `type` does after setting text.</summary>
	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }

		public SubmitEvent onEndEdit = new SubmitEvent();
		[SerializeField] private string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
