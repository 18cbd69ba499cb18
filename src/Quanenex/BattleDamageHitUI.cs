/*
 * Shows floating damage text from a small pool. ShowHit reuses the first Text in HitTexts whose
 * object is inactive, or creates a new one from HitTextPrefab under HitTextParent when none is
 * free. ProcessText then places it, fades it in while it rises, fades it out and deactivates it,
 * which returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex {
    public class BattleDamageHitUI : BaseClass {

        public Text HitTextPrefab;
        public Transform HitTextParent;
        /// <summary>
        /// Parallel to HitCanvas: HitCanvas[i] must be the CanvasGroup of HitTexts[i], which is why
        /// new entries are appended to both lists together.
        /// </summary>
        public List<Text> HitTexts = new List<Text>();
        public List<CanvasGroup> HitCanvas = new List<CanvasGroup>();

        public void ShowHit(string _value, Vector3 _position) {
            bool _foundHUD = false;

            for (int i = 0; i < HitTexts.Count; i++) {
                if (!HitTexts[i].gameObject.activeInHierarchy) {
                    _foundHUD = true;
                    HitTexts[i].text = _value;
                    ProcessText(HitTexts[i], HitCanvas[i], _position);

                    break;
                }
            }

            if (!_foundHUD) {
                Text _text = Instantiate(HitTextPrefab, HitTextParent);
                CanvasGroup _canvas = _text.GetComponent<CanvasGroup>();

                _text.text = _value;
                HitTexts.Add(_text);
                HitCanvas.Add(_canvas);
                ProcessText(_text, _canvas, _position);
            }
        }
        private void ProcessText(Text _text, CanvasGroup _canvas, Vector3 _position) {
            _canvas.alpha = 0;
            _text.transform.position = _position;
            _text.gameObject.SetActive(true);

            // Timing: the fade-in takes 0.3s, and the rise starts at 0.1s and ends at 0.4s. A 0.2s
            // fade-out follows, so the text is deactivated about 0.6s after the call.
            _canvas.DOFade(1, 0.3f);
            _text.transform.DOMoveY(_position.y + 1, 0.3f).SetDelay(0.1f).OnComplete(() => {
                _canvas.DOFade(0, 0.2f).OnComplete(() => {
                    _text.gameObject.SetActive(false);
                });
            });
        }
    }
}
