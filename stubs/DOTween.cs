// Stand-in for DOTween (DG.Tweening): DOScale moves a transform's scale to its end value over the
// duration in game time, at once for 0; the ease is taken and the change is linear.
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear
	}

	public class Tweener
	{
		internal Ease ease;

		public Tweener SetEase (Ease ease)
		{
			this.ease = ease;
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale (this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localScale;
			float elapsed = 0;
			Engine.tickers.Add (() => {
				if (!target) {
					return false;
				}
				elapsed += Time.deltaTime;
				target.localScale = duration <= 0 ? endValue : Vector3.Lerp (start, endValue, System.Math.Min (1f, elapsed / duration));
				return elapsed < duration;
			});
			return new Tweener ();
		}
	}
}
