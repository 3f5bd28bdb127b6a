// Part of the engine stand-in: UI components (UnityEngine.UI) and events (UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Base of the visible UI elements.</summary>
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>The shown part of a filled image, clamped to 0..1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        /// <summary>Sizes the rect to the sprite's own size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null)
            {
                ((RectTransform)transform).sizeDelta = m_Sprite.rect.size;
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private bool m_Interactable = true;
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Listeners added in code; a copy made by Instantiate starts with none.</summary>
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>The Image on the same object (added when missing).</summary>
        public Image image
        {
            get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.RemoveAll(c => c == call); }

        /// <summary>Calls every listener, in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }
}
