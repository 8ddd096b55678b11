/*
 * Declares the enums and the ScriptableObject asset that describe a timed action: play mode, end
 * time, loop flag and a movement offset, plus an array of events. Each ActionEvent gives an
 * ActionEventType, the EventPart phase it belongs to and a start time. It also carries the
 * resources and parameters that the type may use, such as effect and audio paths, a bind bone with
 * offset, animation wrap mode and layer, and fireball speed. The code here only stores and
 * serializes this data; nothing in it runs the events.
 */
using System.ComponentModel;
using System;
using UnityEngine;

public enum ActionWrapMode
{
    ONCE = 1,   //动作播发完成之后停止当前状态
    EXT_END = 2,   //动作播放完成知道接收到结入事件结束当前状态
}

/// <summary>
/// Values are explicit and skip 6 and 9. Unity stores enum fields as their numbers, so renumbering
/// would change the meaning of existing assets.
/// </summary>
public enum ActionEventType
{
    PLAY_ANIMATION = 0,
    STOP_ANIMATION = 1,
    START_AUDIO    = 2,
    STOP_AUDIO     = 3,
    START_EFFECT   = 4,
    STOP_EFFECT    = 5,
    START_EFFECT_FIREBALL = 7,
    START_SCREEN_EFFECT   = 8,
    START_EFFECT_MAP      = 10,//小地图上的特效
    DEAD_EFFECT = 11,
    ADD_SOUL    = 12,   //添加武魂
    DELETE_SOUL = 13,   //展示一次性武魂
    START_SCREEN_BLACK = 14,
    START_RADIALBLUR = 15,
    STOP_RADIALBLUR = 16,
    START_SLOW = 17,
    STOP_SLOW = 18,
    HEATDISTORT = 19,
    DUNGEONFINSH = 20, //副本完成
    DUNGEONSOULSKILL = 21, //副本武魂技配置
    BOSS_COLLIDER = 22, //BOSS碰撞事件
    CALL_ROLE = 23, //召唤角色
    DELETE_ROLE = 24, //删除角色
    WHIRLWIND = 25,//旋风
}

/// <summary>
/// The value 4 is skipped; the numbers are stored in assets, so they must keep their values.
/// </summary>
public enum EventPart
{
    NONE = 0,
    SING = 1,
    FIRE = 2,
    HIT = 3,
    BUFFSTART = 5,
    BUFFON = 6,
    BUFFEND = 7,
    FIREBALLHIT = 8,
    LASTEVENTEND = 9
}

namespace ElneRel.Action
{
    /// <summary>
    /// Action资源类型
    /// </summary>
    public class Action : ScriptableObject
    {
        [Description("Action名字")]
        public string actionName = string.Empty;
        [Description("Action ID")]
        public int id = 0;
        [Description("action播放模式")]
        public ActionWrapMode warpMode = ActionWrapMode.ONCE;
        [Description("结束时间")]
        public float endTime = 5.0f;
        [Description("边打边走的位移值")]
        public float MoveOffset = 0.0f;
        [Description("是否循环")]
        public bool isLoop = false;
        [Description("是否武魂法则")]
        public bool isSoulRule = false;
        /// <summary>
        /// Serializable lets Unity store the events inline inside the Action asset.
        /// </summary>
        [System.Serializable]
        public class ActionEvent
        {
            [Description("事件名字")]
            public string actionEventName = string.Empty;
            [Description("事件类型")]
            public ActionEventType eventType;
            [Description("事件触发阶段")]
            public EventPart eventPart = EventPart.NONE;
            [Description("事件激活时间")]
            public float startTime = 0f;
            /// <summary>
            /// The empty extension here leaves AssetExt empty and AssetType null.
            /// </summary>
            [AssetToFilePath("EffectPath", "", "")]
            public string sourcePath = string.Empty;
            [Description("绑定骨骼名称")]
            public string bindTransform = string.Empty;
            [Description("偏移")]
            public Vector3 bindOffset;
            [AssetToFilePath("AudioPath", "", "")]
            public string audioPath = string.Empty;

            [Description("动画播放类型")]
            public WrapMode animationWrapmode = WrapMode.Once;
            [Description("动画播放层级")]
            public int animationLayer = 0;
            //---------------------特效相关--------------------------
            [Description("缩放")]
            public float scale = 1f;
            [Description("特效旋转")]
            public Vector3 rotation = Vector3.zero;
            [Description("速度")]
            public float flySpeed = 1f;
            [Description("可打断动画的时间")]
            public float StopAniTime;
            [Description("击退距离")]
            public float hitback;
            [Description("是否击飞")]
            public bool ishitfly;
            [Description("火球是否命中一次就销毁")]
            public bool isDestroybyHit = true;
            [Description("召唤的武魂ID")]
            public int SoulApprid;
        }

        /// <summary>
        /// Starts as an empty array rather than null, so a new asset iterates over zero events.
        /// </summary>
        public ActionEvent[] ActionEvents = new ActionEvent[0];
    }
}
