using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View fields for one progress entry; it holds no logic, so whatever fills the fields sets what
/// they show.
/// </summary>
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
