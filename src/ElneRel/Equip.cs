/*
 * Defines the equipment asset. It holds paths to a model and to skinned-mesh bone data, root and
 * parent bone names, and rotation, offset and scale for non-skinned pieces. It also holds a layer
 * and a slot picked from fixed popups, and a list of attached effects. EffectConfig describes one
 * such effect, with its own active flag, asset path, bind bone and local transform.
 */
using UnityEngine;
using System;
using System.ComponentModel;

namespace ElneRel
{
    [Serializable]
    public class EffectConfig
    {
        public bool Active = false;
        [AssetToFilePath("特效资源", "资源路径", ".go")]
        public string EffectAssetPath = string.Empty;
        public string BindBone = string.Empty;
        public Vector3 Position = Vector3.zero;
        public Vector3 Scale = Vector3.one;
        public Vector3 Rotation = Vector3.zero;
    }
    public class Equip : ScriptableObject
    {
        public string EquipName = string.Empty;

        [AssetToFilePath("模型", "资源路径", ".model")]
        public string ModelPath = string.Empty;

        [AssetToFilePath("蒙皮数据", "资源路径", ".m2b")]
        public string SkinnedMeshBonePath = string.Empty;

        [Description("蒙皮根骨骼")]
        public string RootBone = "Bip01 Pelvis";

        [Description("骨骼挂载点")]
        public string ParentBone = "Bip01";

        [Description("是否需要流光")]
        public bool HasFlow = false;

        [Description("旋转（针对非蒙皮物件）")]
        public Vector3 LocalRotate = Vector3.zero;

        [Description("偏移（针对非蒙皮物件）")]
        public Vector3 LocalPostion = Vector3.zero;

        [Description("缩放（针对非蒙皮物件）")]
        public float Scale = 1f;

        /// <summary>
        /// Eleven display strings pair with eleven values, so the popup limits Layer to the range
        /// -5 to 5.
        /// </summary>
        [IntPopup("层级",new string[]{"-5","-4","-3","-2","-1","0","1","2","3","4","5"}, new int[] { -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5 })]
        public int Layer = 0;

        /// <summary>
        /// Eight slot names map to 0 through 7, and Mask holds a single index chosen from them.
        /// </summary>
        [IntPopup("占位", new string[] { "身体", "左手武器", "右手武器", "翅膀", "法器脚部","法器头部","法器身体","套装特效" }, new int[] { 0, 1, 2, 3, 4, 5, 6,7 })]
        public int Mask = 0; //占位

        public EffectConfig[] Effects = new EffectConfig[0];

        /// <summary>
        /// Position
        /// </summary>
        int[] Position = new int[0];

        /// <summary>
        /// Scans Position linearly and returns true on the first match. It returns false for an
        /// empty array.
        /// </summary>
        bool ContainsPosition(int pos)
        {
            foreach (int c in Position)
            {
                if (pos == c)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
