/*
 * Builds a ScriptableObject that records, by index, the bone names of a SkinnedMeshRenderer. The
 * GameObject overload looks up the renderer and passes it to the renderer overload. That overload
 * returns null when no renderer is present. GetBonePath can build a slash-separated path for a
 * bone relative to a GameObject.
 */
using UnityEngine;
using System.Text;

namespace ElneRel
{
    public class MeshToBoneMapping:ScriptableObject
    {
        public string[] BonePath = new string[0];

        // SkinnedMeshRenderer to MeshToBoneMapping
        public static MeshToBoneMapping Create(GameObject go)
        {
            SkinnedMeshRenderer smr = go.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

            return Create(smr);
        }

        // SkinnedMeshRenderer to MeshToBoneMapping
        public static MeshToBoneMapping Create(SkinnedMeshRenderer smr)
        {
            // Unity's bool conversion also treats a destroyed renderer as absent, which gives
            // null.
            if (smr)
            {
                int len = smr.bones.Length;

                MeshToBoneMapping mtb = ScriptableObject.CreateInstance<MeshToBoneMapping>();
                mtb.BonePath = new string[len];

                for (int i = 0; i < len; i++)
                {
                    // Only the bone's own name is kept, not its path, so entry i matches
                    // smr.bones[i], and two bones with the same name look alike.
                    mtb.BonePath[i] = smr.bones[i].name;
                }

                return mtb;
            }

            return null;
        }

        /// <summary>
        /// Walks upward from the bone, putting each parent's name and a '/' in front, and stops
        /// below go's transform. For go/Hips/Spine with bone Spine, the result is "Hips/Spine". If
        /// the bone is not under go, the walk continues to the scene root.
        /// </summary>
        static string GetBonePath(GameObject go, Transform bone)
        {
            StringBuilder strBuilder = new StringBuilder(bone.name);

            while (bone.parent != null && bone.parent != go.transform)
            {
                strBuilder.Insert(0, '/');
                strBuilder.Insert(0, bone.parent.name);

                bone = bone.parent;
            }

            return strBuilder.ToString();
        }
    }
}
