/*
 * Drives a segmented bar of CanvasGroup children under FillBar, where the first CurrentVolume
 * segments are fully opaque and the rest are hidden. When Evolve is false, the level starts from
 * UserPrefs.GameVolume and is written back to it, and GetVolume scales the level to the range 0 to
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSetting : MonoBehaviour 
{
	public bool Evolve = false;
	public int MaxVolume = 19;
	public GameObject FillBar;
	public int CurrentVolume;
	public float finalVolume = 0f;
	public Text UpgradText;
	public bool isAgility = false;
	public bool isDexterity = false;
	public bool isVitality = false;

	public CanvasGroup[] AllBars;

	void Awake()
	{
		AllBars = FillBar.GetComponentsInChildren<CanvasGroup>();
		if(!Evolve)
		{
		CurrentVolume = UserPrefs.GameVolume;
		}
	
		foreach (CanvasGroup bar in AllBars) 
		{
			bar.alpha = 0;
		}
		// There must be at least CurrentVolume CanvasGroups under FillBar, or this indexing fails.
		for(int i=0;i<CurrentVolume;i++)
		{
			AllBars[i].alpha=1;
		}
	}

	public void ShowUpgradPoint()
	{
		if (isAgility) {
			UpgradText.text = "" + Constants.Agility_Cost [UserPrefs.Agility - 4];	
				}
		if (isDexterity) {
			UpgradText.text = "" + Constants.Dexterity_Cost [UserPrefs.dexterity - 4];	
				}
		if (isVitality) {
				UpgradText.text = "" + Constants.Vitality_Cost [UserPrefs.vitality - 4];	
						}
	}

	public void SetStartVolume()
	{
		for(int i=0;i<CurrentVolume;i++)
		{
			AllBars[i].alpha=1;
		}
	}
	
	public void IncreaseInVolume()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
		if (CurrentVolume < 0) {
				return;		
		}
		if (CurrentVolume < MaxVolume) {
						AllBars [CurrentVolume].alpha = 1;
			// When UpgradText is assigned, the segment is lit but the count does not advance.
			if(UpgradText==null)
			{
			CurrentVolume++;
			}
				} else {
						CurrentVolume = MaxVolume;		
						AllBars [CurrentVolume].alpha = 1;
				}	
		GetVolume ();		
	}
	public void DescreaseInVolume ()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");
				if (CurrentVolume > 0) {		
						// The count is decremented first so that the segment hidden is the last
						// lit one: at 5, segment index 4 goes dark.
						CurrentVolume--;		
						AllBars [CurrentVolume].alpha = 0;
				} else {
						CurrentVolume = 0;
						AllBars [CurrentVolume].alpha = 0;		
				}
		GetVolume ();
	}
	
	public float GetVolume()
	{
		if(!Evolve)
		{
		UserPrefs.GameVolume =  CurrentVolume;
		}
		// For example, 18 of 19 gives about 0.947; multiplying by 1f avoids integer division,
		// which would give 0 here.
		finalVolume= (CurrentVolume*1f)/((MaxVolume*1f));
		
		return finalVolume;
	}

	private void setAndSave()
	{
		UserPrefs.GameVolume =  CurrentVolume;
		UserPrefs.Save ();
	}
}
