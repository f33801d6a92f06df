// Replacement for the community easing helper Mathfx: Lerp eased by a sine or a cosine.
using UnityEngine;

public static class Mathfx
{
    /// <summary>Eases out: fast at the start, slow near the end.</summary>
    public static float Sinerp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
    }

    /// <summary>Eases in: slow at the start, fast near the end.</summary>
    public static float Coserp(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, 1.0f - Mathf.Cos(value * Mathf.PI * 0.5f));
    }
}
