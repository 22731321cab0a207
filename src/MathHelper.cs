using System.Globalization;
using UnityEngine;

public static class MathHelper
{
    /// <summary>
    /// 1234567 gives "1,234,567"; -1234 gives "-1,234".
    /// </summary>
    public static string GetStringWithComma(int n)
    {
        return n.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Eases t, clamped to 0..1 first, so the result is 0 at 0 and 1 at 1 and beyond.
    /// </summary>
    public static float GetEaseFlow(float t, GalvelioEaseMode mode)
    {
        t = Mathf.Clamp01(t);
        switch (mode)
        {
            case GalvelioEaseMode.CubicIn:
                return t * t * t;
            case GalvelioEaseMode.CubicOut:
                t = 1 - t;
                return 1 - t * t * t;
            case GalvelioEaseMode.CubicInOut:
                if (t < 0.5f)
                    return 4 * t * t * t;
                float u = 2 - 2 * t;
                return 1 - u * u * u / 2;
            default:
                return t;
        }
    }
}
