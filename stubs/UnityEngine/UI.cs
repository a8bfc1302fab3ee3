// Stand-in for Unity UI's Image and Text: plain state, no drawing. CrossFadeAlpha moves drawnAlpha
// (the canvas alpha Unity would draw with) to its target over the given time.
using System;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
		public float drawnAlpha = 1;
		float fadeTarget = 1, fadeSpeed;
		bool fadeUnscaled;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeTarget = alpha;
			fadeSpeed = duration > 0 ? Math.Abs(alpha - drawnAlpha) / duration : float.MaxValue;
			fadeUnscaled = ignoreTimeScale;
		}

		public void SetNativeSize() { }

		void Update()
		{
			float step = fadeSpeed * (fadeUnscaled ? Engine.FrameTime : Time.deltaTime);
			drawnAlpha = drawnAlpha < fadeTarget ? Math.Min(fadeTarget, drawnAlpha + step) : Math.Max(fadeTarget, drawnAlpha - step);
		}
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
