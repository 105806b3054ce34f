// Stand-in for the Unity engine, which is not rebuilt here: the UI parts the scripts use, with no
// rendering.
using System;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1, fadeFrom, fadeTo, fadeDuration, fadeElapsed;
        bool fading, fadeIgnoresTimeScale;

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }

        /// <summary>
        /// Fades the alpha from where it is to alpha over duration seconds, of real time when
        /// ignoreTimeScale is set, while the object is active.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0;
            fadeIgnoresTimeScale = ignoreTimeScale;
            fading = true;
        }

        internal override void Tick(float seconds)
        {
            if (!fading)
                return;
            fadeElapsed += fadeIgnoresTimeScale ? seconds : seconds * Time.timeScale;
            float progress = fadeDuration > 0 ? Math.Min(1, fadeElapsed / fadeDuration) : 1;
            canvasRenderer.SetAlpha(fadeFrom + (fadeTo - fadeFrom) * progress);
            fading = progress < 1;
        }
    }
}
