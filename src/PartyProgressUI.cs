/*
 * Only holds inspector-assigned image, text and object references for a progress display; it has
 * no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartyProgressUI : MonoBehaviour
{
    public Image icon;
    public Text levellabel;
    public Text progressXPLabel;
    public Image progressXPBar;
    public GameObject levelUpLabel;
    public Text manaLabel;
    public Text xpIncreaseLabel;
}
