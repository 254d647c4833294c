// Stand-in of Unity's engine: Animation and Animator. Nothing moves; Animation keeps its clips, and an
// Animator's current state is tagged by its last trigger for one second, then "Idle" again.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();

        public bool playAutomatically { get; set; } = true;
        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            return m_Clips.TryGetValue(name, out c) ? c : null;
        }

        /// <summary>
        /// Only reports whether a default clip is set; Unity's Animation.Play also starts playing
        /// that clip.
        /// </summary>
        public bool Play()
        {
            return clip != null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Tag;

        public bool IsTag(string tag)
        {
            return m_Tag == tag;
        }
    }

    public sealed class Animator : Behaviour
    {
        private const string IdleTag = "Idle";
        private const float StateSeconds = 1f;

        private string m_State = IdleTag;
        private float m_StateEnd;

        public void SetTrigger(string name)
        {
            m_State = name;
            m_StateEnd = Time.time + StateSeconds;
        }

        /// <summary>
        /// Always false in this stub, while Unity gives true whenever the layer is blending between
        /// two states.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (m_State != IdleTag && Time.time >= m_StateEnd)
                m_State = IdleTag;
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Tag = m_State;
            return info;
        }
    }
}
