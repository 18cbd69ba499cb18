/*
 * Writes one card's stats into labelled UI texts and shows or hides the panel that holds them.
 * Callers pass every value already formatted as a string.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfoData : MonoBehaviour
{
    public Text Name, Class, Health, Damage, AttackSpeed, MovementSpeed, CoolDown;
    public GameObject infoPanel;

    public void enablePanel()
    {
        infoPanel.SetActive(true);
    }

    public void disablePanel()
    {
        infoPanel.SetActive(false);
    }

    public void refreshInfo(string name, string clas, string health, string damage, string atkspeed, string movespeed, string cooldown)
    {
        Name.text = name;
        Class.text = "Class : " + clas;
        Health.text = "Health : " + health;
        Damage.text = "Damage : " + damage;
        AttackSpeed.text = "Attack Speed : " + atkspeed;
        MovementSpeed.text = "Movement Speed : " + movespeed;
        // Unlike the other lines, the cooldown line has no colon after its label and ends with a
        // unit word.
        CoolDown.text = "Cooldown  " + cooldown + " detik";

    }
}
