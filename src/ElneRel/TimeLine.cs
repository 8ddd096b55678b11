/*
 * Story asset made of timed curves. Each StoryCurve names a role and holds a path of points, a
 * start time and lifetime, and a wrap mode. It also holds an easing AnimationCurve, filters that
 * match by tag, layer or object name, and its own events. Each EventConfig has a StartTime, and
 * its State selects which payload applies: clip names, talk text, scale or an action asset path.
 */
using System;
using UnityEngine;
namespace ElneRel
{
    public class Story : ScriptableObject
    {
        public enum State
        {
            All = 0, 
            Animation = 1,
            Talk = 2,
            Scale = 3,
            Action = 4
        }

        public StoryCurve[] Curves = new StoryCurve[0];
    }

    [Serializable]
    public class StoryCurve
    {
        public string Name;
        public int RoleID;
        public Point[] points;
        public EventConfig[] Events;
        public float StartTime;
        public float LifeTime;
        public WrapMode wrapMode;
        public float targetFocusStrength;   // 聚焦目标强度
        public AnimationCurve animCurve;
        public string MatchTag;
        public string MatchLayer;
        public string MatchGoname;

        /// <summary>
        /// Arrays start empty rather than null, while StartTime and RoleID keep their default of 0.
        /// </summary>
        public StoryCurve()
        {
            Name = "StoryCurve";
            points = new Point[0];
            Events = new EventConfig[0];
            wrapMode = WrapMode.Once;
            targetFocusStrength = 2f;
            LifeTime = 5f;
            // Keys at (0,0) and (1,1) with slope 1 at both ends give a straight ramp, so
            // evaluating at 0.5 yields about 0.5.
            animCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
            MatchTag = string.Empty;
            MatchLayer = string.Empty;
            MatchGoname = string.Empty;
        }
    }

    [Serializable]
    public class Point
    {
        public Vector3 Postion = Vector3.zero;
        public Vector3 Rotate = Vector3.zero;
    }

    [Serializable]
    public class EventConfig
    {
        public float StartTime;
        public Story.State state = Story.State.Animation;
        public string[] aninames = new string[0];
        public string TalkStr = string.Empty;
        public Vector3 Scale = Vector3.one;
        [AssetToFilePath("Action", "资源路径", ".action")]
        public string Action = string.Empty;

        /// <summary>
        /// Repeats the field initializers; aninames keeps its initializer and StartTime stays 0.
        /// </summary>
        public EventConfig()
        {
            state = Story.State.Animation;
            TalkStr = string.Empty;
            Scale = Vector3.one;
            Action = string.Empty;
        }
    }
}
