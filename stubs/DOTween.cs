// Stand-in for DOTween: linear tweens that the engine stand-in steps once a frame.
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions {
    /// <summary>
    /// Moves linearly and returns nothing; DOTween eases by default and returns a Tweener.
    /// </summary>
    public static void DOMoveX(this Transform target, float endValue, float duration) {
        float from = target.position.x;
        Tween(duration, k => { var p = target.position; p.x = Mathf.Lerp(from, endValue, k); target.position = p; });
    }

    public static void DOFade(this Material target, float endValue, float duration) {
        float from = target.color.a;
        Tween(duration, k => target.color.a = Mathf.Lerp(from, endValue, k));
    }

    static void Tween(float duration, System.Action<float> set) {
        float start = Time.time;
        Engine.tweens.Add(() => { float k = (Time.time - start) / duration; set(k); return k < 1; });
    }
}
