/*
 * Editor tween direction that either animates from a start value to an end value or moves only
 * toward a target.
 */
namespace DentedPixel.LTEditor
{
    public enum LeanTweenBetween
    {
        FromTo,
        To,
    }
}
