/*
 * Swaps the Image sprite on this object between an active and an inactive sprite, and can show or
 * hide another object in the same call. Each call looks up the Image again with GetComponent, so
 * the object must carry one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Quanenex;

public class ChangeButtonUI : MonoBehaviour
{
    public Sprite ButtonActive;
    public Sprite ButtonDeactive;

    public void ToggleButton(bool status)
    {
        if(status)
            this.GetComponent<Image>().sprite = ButtonActive;
        else
            this.GetComponent<Image>().sprite = ButtonDeactive;
    }

    public void ToggleAndOpen(GameObject obj)
    {
        this.GetComponent<Image>().sprite = ButtonActive;
        obj.SetActive(true);
    }

    public void ToggleAndClose(GameObject obj)
    {
        this.GetComponent<Image>().sprite = ButtonDeactive;
        obj.SetActive(false);
    }
    
}
