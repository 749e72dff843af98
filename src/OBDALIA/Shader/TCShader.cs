/*
 * Serializable shader modes for colour change (none, HSL blend or hue replacement) and for
 * rendering (opaque, cutout or transparent).
 */
using System;
using UnityEngine;

namespace OBDALIA.Shader
{
    /// <summary>
    /// 变色模式
    /// </summary>
    [Serializable]
    public enum TCShaderDiscolorMode
    {
        None,       
        HslBlend,   //HSL混合模式（会改变白色区域）
        HueReplace, //色相替换模式：饱和度与明度不变，只替换色相
    }

    [Serializable]
    public enum TCShaderRenderingMode
    {
        Opaque,
        Cutout,
        Transparent
    }
}
