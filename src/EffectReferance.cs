/*
 * Toggles scene effect objects and a night-vision component; the two night-vision methods share
 * IsActive, keeping a toggle in step after a forced switch-off.
 */
using System;
using System.Linq;
using UnityEngine;
using AdvancedNightVision;

public class EffectReferance : SingletonForScripts<EffectReferance>
{

    public GameObject[] Effects;
    public GameObject NightVision;
    bool IsActive;

    #region Exterior Functions

    public void HideEffect(string Value)
    {
        foreach (var item in Effects)
        {
            // Substring match, so "Fog" also hits "FogHeavy"; the break means only the first match
            // in array order changes.
            if (item.gameObject.name.Contains(Value))
            {
                item.gameObject.SetActive(false);
                break;
            }
        }
    }

    public void ShowEffect(string Value)
    {
        foreach (var item in Effects)
        {
            if (item.gameObject.name.Contains(Value))
            {
                item.gameObject.SetActive(true);
                break;
            }
        }
    }

    public void ActiveNightVision()
    {
        // Flips the stored flag rather than reading the component's state, so IsActive must mirror
        // it.
        IsActive = !IsActive;

        if (IsActive == true)
        {
            NightVision.GetComponent<DemoAdvancedNightVision>().enabled = true;
        } 
        if (IsActive == false)
        {
            NightVision.GetComponent<DemoAdvancedNightVision>().enabled = false;
        }


    }


    public void SwitchOffNightVision()
    {
        if (NightVision.GetComponent<DemoAdvancedNightVision>().enabled)
        {
            // Clearing the flag makes the next ActiveNightVision call switch night vision back on.
            IsActive = false;
            NightVision.GetComponent<DemoAdvancedNightVision>().enabled = false;
        }



    }

    #endregion
}
