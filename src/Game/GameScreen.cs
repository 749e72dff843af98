using UnityEngine;

namespace Game
{
    /// <summary>
    /// Sorts the screen's width/height into a ratio class: near 3:4, down to 0.55625 (16:9-like) or
    /// narrower.
    /// </summary>
    public static class GameScreen
    {
        public static ScreenRatio Ratio
        {
            get
            {
                float ratio = (float)Screen.width / Screen.height;
                if (ratio >= (0.75f + 0.5625f) / 2)
                    return ScreenRatio.Ratio_43;
                if (ratio >= 0.55625f)
                    return ScreenRatio.Ratio_169;
                return ScreenRatio.Ratio_169_Exceed;
            }
        }
    }
}
