/*
 * Plays a hit-spark effect by taking the first inactive Animator from a fixed pool, moving it
 * above the hit point and showing it briefly.
 */
using UnityEngine;
using System.Collections;

namespace Quanenex
{
    public class HitSparkManager : BaseClass
    {
        public Animator[] HitSpark;
        public float height = 2f;
        public float durasi = 0.3f;

        public void setSparkToMe(Vector3 pos)
        {
            Vector3 setlocation = new Vector3(pos.x, pos.y + height, pos.z);
            StartCoroutine(DoSparkToMe(setlocation));
        }

        IEnumerator DoSparkToMe(Vector3 pos)
        {
            // When every spark is active, no spark is shown for this hit.
            for (int i = 0; i < HitSpark.Length; i++)
            {
                if (!HitSpark[i].gameObject.activeInHierarchy)
                {
                    HitSpark[i].transform.position = pos;
                    HitSpark[i].gameObject.SetActive(true);
                    HitSpark[i].SetTrigger("show");
                    yield return new WaitForSeconds(durasi);

                    // Deactivating returns this spark to the pool for later hits.
                    HitSpark[i].gameObject.SetActive(false);
                    break;
                }
                // Each busy spark skipped costs one frame before the next is checked.
                yield return null;
            }
        }
    }
}
