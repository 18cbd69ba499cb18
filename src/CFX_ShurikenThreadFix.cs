/*
 * On enable, switches off emission for every particle system on this object and its children. One
 * frame later it switches emission back on and restarts each system together with its children.
 */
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
            em.enabled = false;
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        // Yielding null resumes the coroutine on the next frame.
        yield return null;

        foreach (var ps in systems) {
            var em = ps.emission;
            em.enabled = true;
            ps.Play(true);
        }
    }
}
