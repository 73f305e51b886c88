// Stand-in for Unity UI (UnityEngine.UI) and TextMeshPro's UI text: state only, nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		// The CanvasRenderer's alpha, which CrossFadeAlpha moves (at once here).
		public float canvasAlpha = 1f;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasAlpha = alpha; }
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Type type;
		public Sprite sprite;
		float m_FillAmount = 1f;
		// Kept within 0 to 1, as the engine keeps it.
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}

	public class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text = string.Empty;
	}
}
