// Part of the engine stand-in: behaviours, coroutines, yield instructions and time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        /// <summary>Turning a running behaviour on or off sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && gameObject.Running; } }
    }

    /// <summary>
    /// Script base. The engine calls its messages (Awake, OnEnable, Start, Update, OnDisable,
    /// OnDestroy, ...) by reflection on any declared method of that name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnabled;
        internal bool m_Started;

        /// <summary>Runs the routine to its first yield now, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.Running)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = this, m_Frame = Engine.s_Frame };
            c.m_Stack.Push(routine);
            Engine.Advance(c);
            if (!c.m_Done)
            {
                Engine.s_Coroutines.Add(c);
            }
            return c;
        }

        internal void StopAllCoroutines()
        {
            Engine.s_Coroutines.FindAll(c => c.m_Owner == this).ForEach(c => c.m_Done = true);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_ResumeTime;
        internal int m_Frame;
        internal bool m_Done;
    }

    /// <summary>Resumes once this many seconds of scaled time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Resumes at the end of the current frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        internal static double s_Time;

        /// <summary>Seconds of the last frame, scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get { return (float)s_Time; } }
    }
}
