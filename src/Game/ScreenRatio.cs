/*
 * Aspect-ratio categories, with None placed last so that it holds the value 3 rather than 0.
 */
namespace Game
{
    public enum ScreenRatio
    {
        Ratio_43 = 0,
        Ratio_169 = 1,
        Ratio_169_Exceed = 2,
        None = 3
    }
}
