/*
 * Produces a screenshot with real alpha by rendering a camera twice, over black and over white,
 * and comparing the two reads. capture saves the camera's clear settings, renders and reads the
 * screen area for each background, merges the results into the white-background texture and
 * restores the settings. captureScreenshot covers the whole screen, and its file overload writes a
 * PNG under Application.dataPath and destroys the texture.
 */
using System.IO;
using UnityEngine;

public class zzTransparencyCapture
{
    /// <summary>
    /// 捕获一个指定区域的画面
    /// </summary>
    /// <param name="pRect"></param>
    /// <returns></returns>
    public static Texture2D capture(Rect pRect,Camera camera)
    {
        // Saved so the camera's own clear mode and colour can be restored after both renders.
        CameraClearFlags clearFlags = camera.clearFlags;
        Color color = camera.backgroundColor;

        // 第一次拍摄 – 背景为黑色
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = Color.black;
        // Render draws the camera's view at once; captureView then reads the current render
        // target.
        camera.Render();
        Texture2D _ImageWithBlackBg = captureView(pRect);
        // 第二次拍摄 – 背景为白色
        camera.backgroundColor = Color.white;
        camera.Render();
        Texture2D _ImageWithWhiteBg = captureView(pRect);

        // 透明度计算，并将结果设置到_ImageWithWhiteBg
        for (int i = 0; i < _ImageWithWhiteBg.width; i++)
        {
            for (int j = 0; j < _ImageWithWhiteBg.height; j++)
            {
                Color _ColorWithBlackBg = _ImageWithBlackBg.GetPixel(i, j);
                Color _ColorWithWhiteBg = _ImageWithWhiteBg.GetPixel(i, j);
                
                // Pixels that read as fully clear on black keep their white-background value.
                if(_ColorWithBlackBg != Color.clear)
                {
                    _ImageWithWhiteBg.SetPixel(i, j, getColor(_ColorWithBlackBg, _ColorWithWhiteBg));
                }
            }
        }
        _ImageWithWhiteBg.Apply();
        Texture2D result = _ImageWithWhiteBg;
        // Only the merged texture is returned and the caller owns it; the black copy is destroyed
        // here.
        GameObject.DestroyImmediate(_ImageWithBlackBg);
        //恢复摄像机状态
        camera.backgroundColor = color;
        camera.clearFlags = clearFlags;
        return result;
    }

    /// <summary>
    /// 捕捉整个屏幕
    /// </summary>
    /// <returns></returns>
    public static Texture2D captureScreenshot(Camera camera)
    {
        return capture(new Rect(0, 0, Screen.width, Screen.height), camera);
    }

    /// <summary>
    /// 保存屏幕画面到png文件
    /// </summary>
    /// <param name="pFileName"></param>
    public static void captureScreenshot(string pFileName, Camera camera)
    {
        // The name is joined to Application.dataPath, so "capture.png" is written inside the data
        // folder.
        pFileName = Application.dataPath +"/"+ pFileName;
        Texture2D _Image = captureScreenshot(camera);
        try
        {
            using (var fs = new FileStream(pFileName, FileMode.Create))
            {
                var writer = new BinaryWriter(fs);
                writer.Write(_Image.EncodeToPNG());
            }
        }
        finally
        {
            // Destroys the texture whether or not the write succeeds.
            GameObject.DestroyImmediate(_Image);
        }
    }

    /// <summary>
    /// 通过背景为黑、白两幅图像计算出带有正确透明通道的图像
    /// </summary>
    /// <param name="pColorWhenBlack">背景为黑时拍摄的图像</param>
    /// <param name="pColorWhenWhite">背景为白时拍摄的图像</param>
    /// <returns></returns>
    private static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite)
    {
        // Alpha comes from the red channel alone.
        float _Alpha = getAlpha(pColorWhenBlack.r, pColorWhenWhite.r);
        // Only background showed here: fully clear, with no colour to divide out.
        if (_Alpha == 0)
            return Color.clear;
        // Dividing by alpha undoes the black blend: half-transparent pure red reads 0.5 on black,
        // alpha is 0.5, so red comes back as 1.
        return new Color(pColorWhenBlack.r / _Alpha, pColorWhenBlack.g / _Alpha, pColorWhenBlack.b / _Alpha, _Alpha);
    }

    /// <summary>
    /// 计算the pixel in the final image alpha
    /// 这个计算非常简单 – pColorWhenZero是以黑色为背景时像素的值，pColorWhenOne是以白色为背景时像素的值
    /// </summary>
    /// <param name="pColorWhenZero">以黑色为背景时像素的值</param>
    /// <param name="pColorWhenOne">以白色为背景时像素的值</param>
    /// <returns></returns>
    private static float getAlpha(float pColorWhenZero, float pColorWhenOne)
    {
        // A pixel reads c·a over black and c·a + (1 − a) over white, so 1 plus the difference
        // gives a. Equal reads (opaque) give 1; 0 on black and 1 on white gives 0.
        return 1 + pColorWhenZero - pColorWhenOne;
    }
    /// <summary>
    /// 捕获一个指定区域的画面
    /// </summary>
    /// <param name="pRect"></param>
    /// <returns></returns>
    private static Texture2D captureView(Rect pRect)
    {
        // ARGB32 without mipmaps, sized to the rect with fractions truncated; ReadPixels copies
        // that screen area into it, starting at the texture's origin.
        Texture2D _Image = new Texture2D((int)pRect.width, (int)pRect.height, TextureFormat.ARGB32, false);
        _Image.ReadPixels(pRect, 0, 0, false);
        return _Image;
    }
}
