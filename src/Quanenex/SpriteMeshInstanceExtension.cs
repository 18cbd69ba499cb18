using System.Collections;
using Anima2D;
using UnityEngine;

namespace Quanenex
{
    /// <summary>
    /// Hit and stun tints for a fighter's sprite meshes (CharacterUI), in StateManager's colours.
    /// Each tint runs on the mesh's own coroutine and ends back at SpriteNormalColor.
    /// </summary>
    public static class SpriteMeshInstanceExtension
    {
        private static StateManager State { get { return GlobalManager.Instance.m_State; } }

        /// <summary>
        /// A short flash of SpriteHitColor.
        /// </summary>
        public static void DoColorHit(this SpriteMeshInstance _sprite)
        {
            _sprite.StartCoroutine(TintFor(_sprite, State.SpriteHitColor, 0.15f));
        }

        /// <summary>
        /// SpriteStunColor for as long as the stun lasts, in seconds.
        /// </summary>
        public static void DoColorStun(this SpriteMeshInstance _sprite, float _duration)
        {
            _sprite.StartCoroutine(TintFor(_sprite, State.SpriteStunColor, _duration));
        }

        private static IEnumerator TintFor(SpriteMeshInstance _sprite, Color _color, float _duration)
        {
            _sprite.color = _color;
            yield return new WaitForSeconds(_duration);
            _sprite.color = State.SpriteNormalColor;
        }
    }
}
