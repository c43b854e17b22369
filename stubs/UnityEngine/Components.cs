// Stand-in for UnityEngine.CanvasGroup, Animator and Animation: state holders. An Animator has no
// controller: its current state is the one last played, no transitions and no clip events.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        internal float alpha = 1f;
    }

    public struct AnimatorStateInfo
    {
        readonly string m_name;
        readonly float m_normalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_name = name;
            m_normalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        // Matches "StateName" or "Layer.StateName".
        public bool IsName(string name)
        {
            if (m_name == null || name == null)
            {
                return false;
            }
            return name == m_name || name.EndsWith("." + m_name) || m_name.EndsWith("." + name);
        }
    }

    public class Animator : Behaviour
    {
        string m_state;
        bool m_running;
        float m_since;       // Time.time when the running stretch began
        float m_done;        // normalized time reached before that stretch
        float m_speed = 1f;
        readonly List<KeyValuePair<string, int>> m_ints = new List<KeyValuePair<string, int>>();
        readonly List<KeyValuePair<string, bool>> m_bools = new List<KeyValuePair<string, bool>>();

        public float speed
        {
            get { return m_speed; }
            set
            {
                m_done = CurrentTime();
                m_since = Time.time;
                m_speed = value;
            }
        }

        public void Play(string stateName)
        {
            m_state = stateName;
            m_running = true;
            m_since = Time.time;
            m_done = 0f;
        }

        // Holds the current state where it is.
        public void Stop()
        {
            m_done = CurrentTime();
            m_running = false;
        }

        public void SetInteger(string name, int value)
        {
            Set(m_ints, name, value);
        }

        public void SetBool(string name, bool value)
        {
            Set(m_bools, name, value);
        }

        // All layers share the one current state.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_state, CurrentTime());
        }

        internal string currentState
        {
            get { return m_state; }
        }

        internal int GetInteger(string name)
        {
            return Get(m_ints, name);
        }

        internal bool GetBool(string name)
        {
            return Get(m_bools, name);
        }

        float CurrentTime()
        {
            return m_running ? m_done + (Time.time - m_since) * m_speed : m_done;
        }

        // Lists rather than dictionaries, so that Instantiate gives a copy its own parameters.
        static void Set<T>(List<KeyValuePair<string, T>> list, string name, T value)
        {
            int i = list.FindIndex(p => p.Key == name);
            if (i < 0)
            {
                list.Add(new KeyValuePair<string, T>(name, value));
            }
            else
            {
                list[i] = new KeyValuePair<string, T>(name, value);
            }
        }

        static T Get<T>(List<KeyValuePair<string, T>> list, string name)
        {
            int i = list.FindIndex(p => p.Key == name);
            return i < 0 ? default(T) : list[i].Value;
        }
    }

    // Plays until stopped: the clips are assets that do not exist here.
    public class Animation : Behaviour
    {
        string m_clip;

        public bool isPlaying
        {
            get { return m_clip != null; }
        }

        public void Play(string animation)
        {
            m_clip = animation;
        }

        public void Stop()
        {
            m_clip = null;
        }

        public void Stop(string name)
        {
            if (name == m_clip)
            {
                m_clip = null;
            }
        }

        internal string playing
        {
            get { return m_clip; }
        }
    }
}
