// Stand-in for DOTween's Tweener, TweenCallback, Ease and ScrambleMode (DG.Tweening; package stand-in, not DOTween's code).
// Tweens run over the engine's simulated time: each frame (Engine.Ticked) every live tween advances
// by Time.deltaTime and sets its value; after delay and duration it sets the end value and fires
// OnComplete. Ease is kept but the value moves linearly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        InBack,
        OutBack,
        InOutBack
    }

    public enum ScrambleMode
    {
        None,
        All
    }

    public sealed class Tweener
    {
        private static readonly List<Tweener> s_Live = new List<Tweener>();

        private readonly UnityEngine.Object m_Target;
        private readonly float m_Duration;
        private readonly Func<Action<float>> m_Startup;
        private Action<float> m_Apply;
        private float m_Delay;
        private float m_Elapsed;
        private TweenCallback m_OnComplete;

        // startup runs when the delay is over: it reads the start value and returns the
        // setter that takes the progress 0..1.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            m_Target = target;
            m_Duration = duration;
            m_Startup = startup;
            s_Live.Add(this);
            // Subscribing again is harmless and survives an Engine.Reset that drops subscribers.
            Engine.Ticked -= Tick;
            Engine.Ticked += Tick;
        }

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            m_Delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        private static void Tick()
        {
            // A copy: callbacks may start new tweens, which begin next frame.
            foreach (Tweener tween in s_Live.ToArray())
            {
                if (!tween.Advance())
                {
                    s_Live.Remove(tween);
                }
            }
        }

        // False when the tween is over: completed, or its target destroyed (dropped silently,
        // which is also how Engine.Reset's destroy-all ends every tween).
        private bool Advance()
        {
            if (m_Target == null)
            {
                return false;
            }
            m_Elapsed += Time.deltaTime;
            if (m_Elapsed < m_Delay)
            {
                return true;
            }
            if (m_Apply == null)
            {
                m_Apply = m_Startup();
            }
            // The small margin keeps a 0.5 s tween at 15 frames of 1/30 s despite float sums.
            float run = m_Elapsed - m_Delay;
            bool done = run >= m_Duration - 0.0001f;
            m_Apply(done ? 1f : run / m_Duration);
            if (!done)
            {
                return true;
            }
            if (m_OnComplete != null)
            {
                m_OnComplete();
            }
            return false;
        }
    }
}
