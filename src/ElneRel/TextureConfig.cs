/*
 * Serializable texture entry: a .tex asset path plus a UseCategory that defaults to DISABLE.
 */
using System;
using UnityEngine;

public enum UseCategory
{
    NONE = 0,
    DISABLE = 1
}

namespace ElneRel
{
    [Serializable]
    public class TextureConfig
    {
        [AssetToFilePath("贴图资源", "资源路径", ".tex")]
        public string EffectAssetPath = string.Empty;

        public UseCategory Category = UseCategory.DISABLE;
    }
}
