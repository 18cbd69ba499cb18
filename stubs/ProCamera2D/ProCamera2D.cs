// Stand-in for ProCamera2D's camera classes that src/Com/LuisPedroFonseca/ProCamera2D/ lacks:
// ProCamera2D, CameraTarget, ProCamera2DPanAndZoom, ProCamera2DShake, ProCamera2DCinematics,
// CinematicTarget, ProCamera2DNumericBoundaries. They keep their state; the camera does not move
// (asset stand-in; not the asset's code).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f)
        {
            CameraTarget target = new CameraTarget();
            target.TargetTransform = targetTransform;
            CameraTargets.Add(target);
            return target;
        }
    }

    public class ProCamera2DPanAndZoom : MonoBehaviour
    {
        public bool AllowPan = true;

        // The core camera on this object (added when missing).
        public ProCamera2D ProCamera2D
        {
            get
            {
                ProCamera2D core = GetComponent<ProCamera2D>();
                return core != null ? core : gameObject.AddComponent<ProCamera2D>();
            }
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        // Nothing to shake here.
        public void Shake()
        {
        }
    }

    [Serializable]
    public class CinematicTarget
    {
        public Transform TargetTransform;
        public float HoldDuration = 1f;
    }

    public class ProCamera2DCinematics : MonoBehaviour
    {
        public List<CinematicTarget> CinematicTargets = new List<CinematicTarget>();

        // The scene wires its listeners (e.g. BattleUI.OnBattleCinematicEnds).
        public UnityEvent OnCinematicFinished = new UnityEvent();

        // Holds on each target for its HoldDuration, then raises OnCinematicFinished.
        public void Play()
        {
            StartCoroutine(PlayRoutine());
        }

        private IEnumerator PlayRoutine()
        {
            for (int i = 0; i < CinematicTargets.Count; i++)
            {
                yield return new WaitForSeconds(CinematicTargets[i].HoldDuration);
            }
            yield return null;
            OnCinematicFinished.Invoke();
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float LeftBoundary;
        public float RightBoundary;
    }
}
