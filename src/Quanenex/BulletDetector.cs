/*
 * Moves a bullet along a two-leg path. addBullet records the current target and a raised arc
 * point. peluruMelayang then flies to that point and homes on the target, turning to face its
 * heading every frame at 10 units per second. addBullet must run before the coroutine starts,
 * because the coroutine reads the fields it sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
    public class BulletDetector : MonoBehaviour
    {
        public RangedCharacter owner;

        float midPoint;
        Transform theTarget;
        Vector3 midPointTarget;

        public void addBullet()
        {
            theTarget = owner.Targets[owner.TargetIndex].gameObject.transform;
            midPoint = (owner.gameObject.transform.position.x + owner.Targets[owner.TargetIndex].gameObject.transform.position.x) / 2;
            // The arc point sits halfway between owner and target in x and three units above the
            // bullet. For example, owner x 0, target x 10 and bullet y 1 give (5, 4).
            midPointTarget = new Vector3(midPoint, transform.position.y + 3, transform.position.z);
        }

        IEnumerator peluruMelayang()
        {
            while (Vector2.Distance(this.transform.position, midPointTarget) > 0.4f)
            {
                transform.right = midPointTarget - transform.position;
                transform.position = Vector2.MoveTowards(this.transform.position, midPointTarget, 10f * Time.deltaTime);
                yield return null;
            }

            // The target is followed live, so a moving target is chased; a destroyed target ends
            // the flight where the bullet is.
            while (theTarget != null && Vector2.Distance(this.transform.position, theTarget.position) > 0.4f)
            {
                transform.right = theTarget.position - transform.position;
                transform.position = Vector2.MoveTowards(this.transform.position, theTarget.position, 10f * Time.deltaTime);
                yield return null;
            }
        }
    }
}
