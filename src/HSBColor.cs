using UnityEngine;

/// <summary>
/// A colour's hue, from 0 to 1; ToColor adds brightness and saturation.
/// </summary>
public struct HSBColor
{
    public float h;

    public static HSBColor FromColor(Color color)
    {
        float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        float range = max - Mathf.Min(color.r, Mathf.Min(color.g, color.b));
        float sector = range == 0 ? 0
            : max == color.r ? (color.g - color.b) / range
            : max == color.g ? 2 + (color.b - color.r) / range
            : 4 + (color.r - color.g) / range;

        return new HSBColor { h = Mathf.Repeat(sector / 6, 1) };
    }

    public static Color ToColor(float hue, float brightness, float saturation)
    {
        // n is 5, 3 or 1 for red, green or blue.
        float Channel(float n)
        {
            float k = Mathf.Repeat(n + hue * 6, 6);
            return brightness * (1 - saturation * Mathf.Clamp01(Mathf.Min(k, 4 - k)));
        }

        return new Color(Channel(5), Channel(3), Channel(1));
    }
}
