/*
 * Character asset: appearance id, name, skeleton and base-look item paths, named animation clips,
 * collider box size and offset, root and ride bone names, effect scale, and the appearance id used
 * when riding.
 */
using UnityEngine;
using System.ComponentModel;

namespace ElneRel
{
    public class Role : ScriptableObject
    {
		[Description("外观Id")]
		public int ApprId;
        [Description("角色名称")]
        public string RoleName = string.Empty;
		
		[AssetToFilePath("骨骼", "资源路径", ".bone")]
		public string Bone = string.Empty;

		/// <summary>
		/// On an array field, Unity applies a property drawer to each element, so every base-look
		/// entry gets the .item path handling.
		/// </summary>
		[AssetToFilePath("基本外观", "资源路径", ".item")]
		public string[] BaseLook = new string[0];

        public AnimationConfig[] Animations = new AnimationConfig[0];

        [Description("碰撞大小")]
        public Vector3 ColliderBoxSize = Vector3.one;
        [Description("碰撞中心偏移")]
        public Vector3 ColliderBoxOffset = Vector3.zero;

        [Description("根骨骼名称")]
        public string RootBone = "cs_root";

        [Description("骑乘结合点骨骼名称")]
        public string RideBone = string.Empty;

        [Description("特效的缩放")]
        public float EffectScale = 1;

        [Description("骑马的角色外观ID")]
        public int RideId;
		


    }
}
