/*
 * Keeps one den's name and ownership in a saved table, shows them on the level's UI, and moves
 * fruit and meat between storage and the world. Records are "Name|Own" strings keyed by DenID in
 * UserPrefs.DenRecord, while the food counts sit in two single UserPrefs fields, so every den
 * reads and writes the same pair. Each storage change reloads the counts, edits them, saves, then
 * redraws the stats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DenScript : MonoBehaviour
{
    public Hashtable DenRecord = new Hashtable();
    public string DenID ;
    public string DenName;
    public bool OwnDen;
    public int FruitAmount;
    public  int MeatAmount;
	public string RecordString;
    GameObject temp;
    int count;
    /// <summary>
    /// If UserPrefs.FirstTimeGameRun is false, this den's fields are written into the table;
    /// otherwise the table is loaded and read back, which needs DenID to be a key, since a missing
    /// key yields null and ToString throws.
    /// </summary>
    public void Call_At_Start()
    {
        if(!UserPrefs.FirstTimeGameRun)
        {
            DenSave(DenID, DenName,OwnDen);
        }
        else
        {
            UserPrefs.Load();
            DenRecord = UserPrefs.DenRecord;
            RecordString = DenRecord[DenID].ToString();
			setDenValues(DenRecord[DenID].ToString());

        }

    }
	public void saveRecord()
	{
        SingletonForScripts<QuestManager>.Instance.TaskQuestCheck(DenName);
        DenSave (DenID, DenName, OwnDen);
    }
	
	/// <summary>
	/// Splits "Name|Own", so "Den|True" gives DenName "Den" and OwnDen true; DenName must not
	/// contain '|'.
	/// </summary>
	void setDenValues(string value)
	{
		string[] values = value.Split('|');
		DenName = values[0];
        OwnDen = System.Boolean.Parse(values[1]);
    }
	public void DisplayStats()
	{
        // Leaves the text untouched when the level manager has no stats panel or that panel has no
        // Text child.
        if(GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats==null)
        {
            return;
        }
        if (!GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>())
        {
            return;
        }
		if(OwnDen)
		{
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text =""+ DenName +"\nOwned? : YES";
			// FindWithTag finds only active objects, so the counts are refreshed only while the
			// storage panel is already shown.
			if(GameObject.FindWithTag("StoragePanel"))
			{
				LoadData();
                GameObject.FindWithTag("StoragePanel").SetActive(true);
				 GameObject.FindWithTag("StoragePanel").transform.FindChild("Fruit").transform.GetChild(0).GetComponent<Text>().text = FruitAmount.ToString();
				 GameObject.FindWithTag ("StoragePanel").transform.FindChild ("Meat").transform.GetChild(0).GetComponent<Text> ().text = MeatAmount.ToString ();
            }
		}
		else if(!OwnDen)
		{
				GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text =""+ DenName +"\nOwned? : NO";
                if(GameObject.FindWithTag("StoragePanel"))
                    GameObject.FindWithTag("StoragePanel").SetActive(false);
		}
	}
	
	void DenSave(string ID,string Name,bool Own)
	{
		RecordString ="" + Name  + "|" + Own ;
        
        if(UserPrefs.DenRecord.ContainsKey(ID))
            UserPrefs.DenRecord[ID] = RecordString;
		else
			UserPrefs.DenRecord.Add(ID,RecordString);
		SaveRecord();
	}
	void SaveRecord()
	{
        UserPrefs.Save();
    }
	public void AddFruit()
	{
		if(OwnDen)
		{
			// Reload first so the increment applies to the saved shared count.
			LoadData();
			FruitAmount++;
			SaveData();
			DisplayStats();
		}

		
	}
	public void RemoveFruit()
	{
		if(OwnDen)
		{
			LoadData();
			// A loaded count of 1 spawns one fruit one unit along +z from the player and saves 0;
			// at 0 nothing spawns.
			if(FruitAmount>0)
			{
                FruitAmount--;
                GameObject fruit = Instantiate(Resources.Load("FOXNPC/Fruit"), GameObject.FindWithTag("Player").transform.position + new Vector3(0, 0, 1),Quaternion.identity) as GameObject;
                fruit.name = "Fruit";
			}
			// Also raises a negative saved count to 0.
			if(FruitAmount<=0)
			{
				FruitAmount=0;
			}
			SaveData();
			DisplayStats();
		}
	}
	public void AddMeat()
	{
		if(OwnDen)
		{
			LoadData();
			MeatAmount++;
			SaveData();
			DisplayStats();
		}
	}
	public void RemoveMeat()
	{
		if(OwnDen)
		{
			LoadData();
			if(MeatAmount>0)
			{
                MeatAmount--;
                GameObject meat = Instantiate(Resources.Load("FOXNPC/Meat"), GameObject.FindWithTag("Player").transform.position + new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
                meat.name = "Meat";
			}
			if(MeatAmount<=0)
			{
				MeatAmount=0;
			}
			SaveData();
			DisplayStats();
		}
	}
	
	
	void SaveData()
	{
		UserPrefs.fruits = FruitAmount;
		UserPrefs.Meat = MeatAmount;
		UserPrefs.Save();
	}
	void LoadData()
	{
		FruitAmount = UserPrefs.fruits;
		MeatAmount = UserPrefs.Meat;
	}
}
