// Stand-in for Unity's UI (UnityEngine.UI), its event system interfaces (UnityEngine.EventSystems)
// and scene loading (UnityEngine.SceneManagement). Nothing is drawn: the components hold what a
// person would see, and the host reads it.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		float fadeFrom = 1f, fadeTo = 1f, fadeStart, fadeDuration;
		bool fadeUnscaled;

		/// <summary>The alpha that CrossFadeAlpha has reached by now.</summary>
		public float alpha {
			get {
				float now = fadeUnscaled ? Time.unscaledTime : Time.time;
				float t = fadeDuration <= 0 ? 1f : Math.Clamp ((now - fadeStart) / fadeDuration, 0f, 1f);
				return fadeFrom + (fadeTo - fadeFrom) * t;
			}
		}

		/// <summary>Goes to the target alpha over the duration, at once for 0.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = this.alpha;
			fadeTo = alpha;
			fadeDuration = duration;
			fadeUnscaled = ignoreTimeScale;
			fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		float fill = 1f;

		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}

	public class Button : MonoBehaviour
	{
	}

	public class Slider : MonoBehaviour
	{
		float current;

		/// <summary>Clamped to 0..1.</summary>
		public float value { get { return current; } set { current = Math.Clamp (value, 0f, 1f); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame every root object not kept by DontDestroyOnLoad is
		/// destroyed and the scene registered under that name is built.</summary>
		public static void LoadScene (string sceneName) { Engine.pendingScene = sceneName; }
	}
}
