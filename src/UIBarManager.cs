/*
 * Copies the player's HP and energy onto the HUD sliders every frame. Start finds the bars,
 * handles and fills by GameObject name and the player by tag, so those objects must exist in the
 * scene when it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBarManager : MonoBehaviour
{
    Slider hpBar;
    Image hpHandle;
    Image hpFill;

    Slider energyBar;
    Image energyHandle;
    Image energyFill;

    MegaBinController megaBinController;

    Color red;
    Color blue;

    void Start()
    {
        hpBar = GameObject.Find("HPBar").GetComponent<Slider>();
        energyBar = GameObject.Find("EnergyBar").GetComponent<Slider>();

        hpHandle = GameObject.Find("HPHandle").GetComponent<Image>();
        energyHandle = GameObject.Find("EnergyHandle").GetComponent<Image>();

        hpFill = GameObject.Find("HPFill").GetComponent<Image>();
        energyFill = GameObject.Find("EnergyFill").GetComponent<Image>();

        red = new Color(1f, 0.22f, 0.22f, 1f);
        blue = new Color(0f, 0.38f, 1f, 1f);

        GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
        megaBinController = playerGameObject.GetComponent<MegaBinController>();
    }


    void Update()
    {
        hpBar.value = MegaBinHealthManager.instance.currentHP;
        // relativeEnergy drives the slider, while currentEnergy decides below whether the bar is
        // visible.
        energyBar.value = MegaBinEnergyManager.instance.relativeEnergy;

        // At zero or below, the handle and fill turn fully transparent so the bar shows nothing;
        // HP uses a less-than-or-equal test, but energy uses an exact comparison with 0.
        if (MegaBinHealthManager.instance.currentHP <= 0)
        {
            hpHandle.color = Color.clear;
            hpFill.color = Color.clear;
        }
        else
        {
            hpHandle.color = red;
            hpFill.color = red;
        }

        if (MegaBinEnergyManager.instance.currentEnergy == 0)
        {
            energyHandle.color = Color.clear;
            energyFill.color = Color.clear;
        }
        else
        {
            energyHandle.color = blue;
            energyFill.color = blue;
        }
    }
}
