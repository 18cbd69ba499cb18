using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in systems) {
            var em = ps.emission;
#if UNITY_3_5
            em.enabled = false;
#else
            em.enabled = false;
#endif
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;

        foreach (var ps in systems) {
            var em = ps.emission;
#if UNITY_3_5
            em.enabled = true;
#else
            em.enabled = true;
#endif
            ps.Play(true);
        }
    }
}
