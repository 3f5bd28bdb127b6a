/*
 * Option sets for a UI effect: the area it covers, how color blends, blur strength, shadow style
 * and tone filter. Every member is numbered implicitly from zero.
 */
namespace Coffee.UIExtensions
{
    public enum EffectArea
    {
        RectTransform,
        Fit,
        Character,
    }

    public enum ColorMode
    {
        Multiply,
        Fill,
        Add,
        Subtract
    }

    public enum BlurMode
    {
        None,
        FastBlur,
        MediumBlur,
        DetailBlur,
    }

    public enum ShadowStyle
    {
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3,
    }

    /// <summary>
    /// Values run from None at zero to Hue at seven, so reordering members changes their integer
    /// values.
    /// </summary>
    public enum ToneMode
    {
        None,
        Grayscale,
        Sepia,
        Nega,
        Pixel,
        Mono,
        Cutoff,
        Hue,
    }
}
