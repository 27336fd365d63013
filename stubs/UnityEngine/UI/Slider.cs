// Stand-in for Unity's UI Slider (engine stand-in): a clamped value; Left/Right moves step it by a tenth of the range
// (or by 1 with whole numbers); a change invokes onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Slider : Selectable {
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] private float m_MinValue = 0f;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, false); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, false); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, false); } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.RoundToInt(m_Value) : m_Value; } set { Set(value, true); } }

		float stepSize { get { return m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f; } }

		protected virtual void Set (float input, bool sendCallback) {
			float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.RoundToInt(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) m_OnValueChanged.Invoke(v);
		}

		public override void OnMove (AxisEventData eventData) {
			if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
			// Left or Right always steps the value. Unity steps only on the slider's axis, and
			// only when no selectable lies that way.
			if (eventData.moveDir == MoveDirection.Left) Set(value - stepSize, true);
			else if (eventData.moveDir == MoveDirection.Right) Set(value + stepSize, true);
			else base.OnMove(eventData);
		}
	}
}
