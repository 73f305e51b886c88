/*
 * Shows the player's stats panel and lets the player spend gems to raise agility, dexterity and
 * vitality one point at a time. Each raise checks the stat's cap and gem cost, writes the new
 * value to UserPrefs and saves. It then refreshes that stat's VolumeSetting bar and the text
 * panel. Stats start at 4, so each cost table is indexed by the stat minus 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class Evolve : MonoBehaviour {
    public string EvolveString;
    public string EvolveValueString;
    public Text EvolveText;
    public Text EvolveValue;

    public VolumeSetting AgilityVolume;
    public VolumeSetting DexterityVolume;
    public VolumeSetting VitalityVolume;

    public int CurrentAgility;
    public int CurrentDexterity;
    public int CurrentVitality;
    

    void Start()
    {
        CurrentAgility = 0;
        CurrentDexterity = 0;
        CurrentVitality = 0;
        setEvolve();
    }

    public void setEvolve()
    {
        // Update_EvolveData reads UserPrefs directly, so the text is right even though the Current
        // fields are only copied from UserPrefs afterwards.
        Update_EvolveData();
        CurrentAgility = UserPrefs.Agility;
        CurrentDexterity = UserPrefs.dexterity;
        CurrentVitality = UserPrefs.vitality;
        SetAgility();
        SetDexterity();
        SetVitality();
           
        

    }
    void Update_EvolveData()
    {
        // Example: at CurrentLevel 2 with dexterity 6 the attack line is PlayerMakeDamage × (2 + 1
        // + 2), five times the base, and the level line shows 3 because CurrentLevel counts from
        // 0.
        EvolveString = "Gems : \t\nLevel : \t\nXp : \t\nHealth : \t\nAttack : \t\nSpeed : \t\nEnergy : \t";
        // The attack and speed shown scale with level + 1 plus any points above the base of 4;
        // energy is the per-level stamina value times 100 plus the vitality bonus.
        EvolveValueString = "" + UserPrefs.Gems + "\n" + (UserPrefs.CurrentLevel + 1) + "\n" + (UserPrefs.CurrentLevelXP) + "\n" + (Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel]) + "\n" + (Constants.PlayerMakeDamage * (UserPrefs.CurrentLevel + 1 + (UserPrefs.dexterity - 4))) + "\n" + ((Constants.PlayerRunSpeed) * (UserPrefs.CurrentLevel + 1 + (UserPrefs.Agility - 4))) + "\n" + ((Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel] * (100)) + (UserPrefs.vitality - 4));
        EvolveText.text = EvolveString;
        EvolveValue.text = EvolveValueString;
    }

    void SetAgility()
    {
        // A stat of 20 or more leaves the bar untouched; through the Increase methods a stat
        // cannot pass 19.
        if (CurrentAgility <= 19)
        {
            AgilityVolume.isAgility = true;
            AgilityVolume.CurrentVolume = CurrentAgility;
            AgilityVolume.SetStartVolume();
            AgilityVolume.ShowUpgradPoint();
        }
    }
    public void IncreaseAgility()
    {
        SoundManager.Instance.playGameEffectSound("PowerUp");
        // The raise is refused at 19 or more, though the sound has already played. The cost is
        // read at Agility - 4: agility 4 pays Agility_Cost[0] and agility 18 pays
        // Agility_Cost[14].
        if (CurrentAgility > 18) return;
        if (UserPrefs.Gems >= Constants.Agility_Cost[UserPrefs.Agility-4])
        {
            UserPrefs.Gems -= Constants.Agility_Cost[UserPrefs.Agility - 4];
            CurrentAgility++;
            UserPrefs.Agility = CurrentAgility;
            SetAgility();
            UserPrefs.Save();
            Update_EvolveData();
        }
        else
        {
            // Not enough gems: nothing is deducted or saved, only the shortage popup is spawned.
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }

    void SetDexterity()
    {
        if (CurrentDexterity <= 19)
        {
            DexterityVolume.isDexterity = true;
            DexterityVolume.CurrentVolume = CurrentDexterity;
            DexterityVolume.SetStartVolume();
            DexterityVolume.ShowUpgradPoint();
        }
    }
    public void IncreaseDexterity()
    {
        SoundManager.Instance.playGameEffectSound("PowerUp");
        // Same rule as agility: capped at 19, with the price at Dexterity_Cost[dexterity - 4].
        if (CurrentDexterity > 18) return;
        if (UserPrefs.Gems >= Constants.Dexterity_Cost[UserPrefs.dexterity - 4])
        {
            UserPrefs.Gems -= Constants.Dexterity_Cost[UserPrefs.dexterity-4];
            CurrentDexterity++;
            UserPrefs.dexterity = CurrentDexterity;
            SetDexterity();
            UserPrefs.Save();
            Update_EvolveData();
        }
        else
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }

    void SetVitality()
    {
        if (CurrentVitality <= 19)
        {
            VitalityVolume.isVitality = true;
            VitalityVolume.CurrentVolume = CurrentVitality;
            VitalityVolume.SetStartVolume();
            VitalityVolume.ShowUpgradPoint();
        }
    }
    public void IncreaseVitality()
    {
        SoundManager.Instance.playGameEffectSound("PowerUp");
        // Same cap and cost pattern; PlayerStatsSystem.getSavedValues adds vitality - 4 to the
        // maximum stamina, hunger and thirst, so each point here raises all three.
        if (CurrentVitality > 18) return;
        if (UserPrefs.Gems >= Constants.Vitality_Cost[UserPrefs.vitality-4])
        {
            UserPrefs.Gems -= Constants.Vitality_Cost[UserPrefs.vitality-4];
            CurrentVitality++;
            UserPrefs.vitality = CurrentVitality;
            SetVitality();
            UserPrefs.Save();
            Update_EvolveData();
        }
        else
        {
            Instantiate(Resources.Load("UI/ShortOfCoins"));
        }
    }
}
