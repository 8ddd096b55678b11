/*
 * Serializable pair mapping a logical animation name to a clip name.
 */
using System;

namespace ElneRel
{
    [Serializable]
    public class AnimationConfig
    {
        public string Name = string.Empty;
        public string AnimationClipName = string.Empty;
    }
}
