/*
 * Keeps the player's kill, eat and other task quests in three lists, parsed from the text in
 * UserPrefs.QuestData and written back in the same format. Gameplay reports events through the
 * three Check methods, which count down matching quests. On completion the quest is marked done,
 * and the data is saved and re-read, which drops that quest. A coroutine then shows a reward popup
 * and grants the quest's prize as XP. setQuest replaces the lists with those parsed from the
 * stored text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestManager : SingletonForScripts<QuestManager>
{

    /// <summary>
    /// Only the first entry of KillObjects advances, once per KillQuestCheck call whose argument is
    /// contained in KillObjectName.
    /// </summary>
    [System.Serializable]
	public class KillSameTypeQuest
	{
		//
		// Fields
		//
        public string KillObjectName;

		// The number of object need to kill for this quest;
		public int killNumberOfObject;

		// Whether the quest is completed
		public bool isQuestCompleted;

		/// <summary>
		/// Granted as XP through LevelManager.IncreaseInXp when the quest completes.
		/// </summary>
		public int Prize;

		/// <summary>
		/// Records are split on '+', '|' and ',', so Detail must contain none of those characters
		/// or the record parses wrongly.
		/// </summary>
		public string Detail;
	}

	public List <KillSameTypeQuest> KillObjects;

    /// <summary>
    /// Advances like KillSameTypeQuest, only for the first EatObj entry, but completing one grants
    /// two gems instead of one.
    /// </summary>
    [System.Serializable]
	public class EatType
	{
		//
		// Fields
		//
        public string EatName;

		// The number of object need to eat for this quest;
		public int EatNumber;

		// Whether the quest is completed
		public bool isQuestCompleted;

		public int Prize;

		public string Detail;
	}

	public List <EatType> EatObj;


	/// <summary>
	/// Holds the Den, Drink, Attack, Find and Mate kinds; the kind itself is not kept, so
	/// SaveString rebuilds it from Name.
	/// </summary>
	[System.Serializable]
	public class Task
	{
		//
		// Fields
		//
		public string Name;
	
		// The number of times the task still has to be done
        public int Number;

		// Whether the quest is completed
		public bool isQuestCompleted;

		//price
		public int Prize;

		public string Detail;
		

    }
							
	public List <Task> TaskObj;



	private bool QuestComplete = false;

	private bool BigPrize = false;

    private LevelManager levelManager;


	void Start()
	{
		levelManager = GameObject.FindWithTag ("LevelManager").GetComponent<LevelManager> ();

		// Blink after 15 seconds, then every 25 seconds;
		InvokeRepeating ("blink", 15, 25);
	}

	void blink()
	{
		// Switching the button off and on makes its components run their disable and enable logic
		// again; the Unity null check skips an unset or destroyed button.
		if (QuestButton) 
		{
			QuestButton.SetActive(false);
			QuestButton.SetActive(true);

		}
	}

	public GameObject QuestButton;

	Object Alldata;


	public void setQuest()
	{
		// Only when FirstTimeGameRun is false is the stored data replaced by the bundled
		// Quest/Quest asset, with newlines stripped so its records form one line.
		if (!UserPrefs.FirstTimeGameRun) {
			UserPrefs.QuestData = Resources.Load ("Quest/Quest", typeof(TextAsset)).ToString().Replace ("\n", string.Empty);
			UserPrefs.SaveQuest ();
		}
		ReadString ();

	}

	/// <summary>
	/// Splits QuestData into groups on '+', records on '|' and fields on ','; the fields are kind,
	/// count, name, completed, prize, detail. For example 'kill,3,Wolf,False,50,Kill wolves'
	/// becomes a kill quest needing 3 kills for 50 XP. Each call builds new lists, so objects held
	/// from an earlier call are no longer in them.
	/// </summary>
	private void ReadString()
	{
		string[] groups = UserPrefs.QuestData.Split ('+');

		KillObjects = new List <KillSameTypeQuest> ();
		EatObj = new List <EatType> ();
		TaskObj = new List <Task> ();

		foreach (string group  in groups) 
		{
			string [] records = group.Split ('|');

			foreach (string record in records) 
			{
				// Splitting a trailing '|' or a leading '+' gives an empty record. That record has
				// only fields[0], so it matches no kind and is skipped. A non-empty record with fewer
				// than six fields throws.
				string [] fields = record.Split (',');

				// The kind tests are separate, case-sensitive substring checks: a kind containing
				// two keywords creates two quests, and one containing none is skipped.
				if(fields[0].Contains ("kill"))
				{
					KillSameTypeQuest newQuest = new KillSameTypeQuest ();
				
					newQuest.KillObjectName = fields [2];

					newQuest.killNumberOfObject= int.Parse(fields [1]);
				
					newQuest.isQuestCompleted = bool.Parse(fields [3]);

					newQuest.Prize = int.Parse(fields[4]);

					newQuest.Detail = fields [5];

					// Completed records are dropped, which is how a finished quest leaves its list
					// after SaveString re-reads the data.
					if(!newQuest.isQuestCompleted)
					KillObjects.Add (newQuest);
				}

				if (fields[0].Contains ("Den"))
				{
					Task newQuest = new Task();
					newQuest.Name = fields [2];
					
					newQuest.Number= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);

					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						TaskObj.Add (newQuest);
				}

				if (fields[0].Contains ("Eat"))
				{
					EatType newQuest = new EatType();

					newQuest.EatName = fields [2];
					
					newQuest.EatNumber= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);
					
					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						EatObj.Add (newQuest);
				}

				if (fields[0].Contains ("Drink"))
				{
					Task newQuest = new Task();
					newQuest.Name = fields [2];
					
					newQuest.Number= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);
					
					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						TaskObj.Add (newQuest);
				}

				if (fields[0].Contains ("Attack"))
				{
					Task newQuest = new Task();
					newQuest.Name = fields [2];
					
					newQuest.Number= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);
					
					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						TaskObj.Add (newQuest);
				}

				if (fields[0].Contains ("Find"))
				{
					Task newQuest = new Task();
					newQuest.Name = fields [2];
					
					newQuest.Number= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);
					
					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						TaskObj.Add (newQuest);
				}

				if (fields[0].Contains ("Mate"))
				{
					Task newQuest = new Task();
					newQuest.Name = fields [2];
					
					newQuest.Number= int.Parse(fields [1]);
					
					newQuest.isQuestCompleted = bool.Parse(fields [3]);

					newQuest.Prize = int.Parse(fields[4]);
					
					newQuest.Detail = fields [5];
					
					if(!newQuest.isQuestCompleted)
						TaskObj.Add (newQuest);
				}
			}
		
		}

	}

	/// <summary>
	/// Rebuilds QuestData in ReadString's layout, each group opened by '+' and each record closed
	/// by '|', with every count as it stands in memory. Task kinds come from Name: Den or one of
	/// the three Rocks names gives Den, Water gives Drink, the four attack names give Attack and
	/// Mate gives Mate. A task matching none of these is not written, and one matching several is
	/// written several times.
	/// </summary>
	private void SaveString()
	{
		string saveString = string.Empty;

		saveString += "+";
		foreach (KillSameTypeQuest quest in KillObjects) 
		{
			// A bool concatenates as True or False, which bool.Parse reads back.
			saveString+="kill,"
						+quest.killNumberOfObject.ToString()
						+","+ quest.KillObjectName
						+","+quest.isQuestCompleted
						+","+ quest.Prize
						+","+ quest.Detail
						+"|";
		}

		saveString += "+";
		foreach (Task quest in TaskObj) 
		{
			if(quest.Name.Contains("Den"))
			{
				saveString +="Den,"
							+quest.Number
							+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
		}

		saveString += "+";
		foreach (EatType quest in EatObj) 
		{
			saveString+="Eat,"
						+quest.EatNumber
						+","+ quest.EatName
						+","+quest.isQuestCompleted
						+","+ quest.Prize
						+","+ quest.Detail
						+"|";
		}

		saveString += "+";
		foreach (Task quest in TaskObj) 
		{
			if(quest.Name.Contains("Water"))
			{
				saveString+="Drink,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
		}

		saveString += "+";
		foreach (Task quest in TaskObj) 
		{
			if(quest.Name.Contains("ElectricAttack"))
			{
				saveString+="Attack,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
			if(quest.Name.Contains("PowerAttack"))
			{
				saveString+="Attack,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
			if(quest.Name.Contains("FindElectricAtack"))
			{
				saveString+="Attack,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
			if(quest.Name.Contains("FindPowerAtack"))
			{
				saveString+="Attack,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
		}

		saveString += "+";
		foreach (Task quest in TaskObj) 
		{
			if(quest.Name.Contains("Pride Rocks"))
			{
				saveString+="Den,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
			if(quest.Name.Contains("Big Rocks"))
			{
				saveString+="Den,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
			if(quest.Name.Contains("Ancient Rocks"))
			{
				saveString+="Den,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
							+","+ quest.Detail
							+"|";
			}
		}

		saveString += "+";
		foreach (Task quest in TaskObj) 
		{
			if(quest.Name.Contains("Mate"))
			{
				saveString+="Mate,"
					+quest.Number
						+","+ quest.Name
							+","+quest.isQuestCompleted
							+","+ quest.Prize
						+","+ quest.Detail
							+"|";
			}
		}
	




		// Progress on unfinished quests is persisted only here, that is, when some quest
		// completes.
		UserPrefs.QuestData = saveString;
		UserPrefs.Save ();
		// Re-reading drops the completed quest, so the next record of its kind becomes the active
		// first entry.
		ReadString ();

		// FindObjectOfType finds only active objects; a hidden panel refreshes itself when it is
		// enabled.
		if (FindObjectOfType<QuestStats> ()) 
		{
			FindObjectOfType<QuestStats> ().UpdateTast(); 
		}
	}


    /// <summary>
    /// Example: with killNumberOfObject 3, the third matching call reaches 0, grants one gem, saves
    /// and starts the prize coroutine. Matches beyond index 0 are skipped.
    /// </summary>
    public void KillQuestCheck(string name) {
        foreach (var quest in KillObjects)
        {
            if (quest.KillObjectName.Contains(name))
            {
                if (KillObjects.IndexOf(quest)!= 0)
                    continue;

                quest.killNumberOfObject--;
                if (quest.killNumberOfObject <= 0 && !quest.isQuestCompleted)
                {
                    UserPrefs.Gems++;
                   
                    quest.isQuestCompleted = true;
                    // SaveString assigns a new KillObjects list. The loop keeps enumerating the
                    // old one, whose objects IndexOf no longer finds (-1), so nothing more is
                    // counted on this call.
                    SaveString();
                    StartCoroutine(GetQuestCompletePrize(quest.Prize));
                }

            }
        }
    }

    public void EatQuestCheck(string name)
    {
        foreach (var quest in EatObj)
        {
            if (quest.EatName.Contains(name))
            {
                if (EatObj.IndexOf(quest) != 0)
                    continue;

                quest.EatNumber--;
                if (quest.EatNumber <= 0 && !quest.isQuestCompleted)
                {
                    UserPrefs.Gems+=2;
                 
                    quest.isQuestCompleted = true;
                    SaveString();
                    StartCoroutine(GetQuestCompletePrize(quest.Prize));
                }

            }
        }
    }

    /// <summary>
    /// Every task whose Name contains name is counted, not only the first; an empty name matches
    /// all of them.
    /// </summary>
    public void TaskQuestCheck(string name)
    {
        foreach (var quest in TaskObj)
        {
            if (quest.Name.Contains(name) )
            {
                quest.Number--;
                if (quest.Number <= 0 && !quest.isQuestCompleted)
                {
                    UserPrefs.Gems++;
                
                    quest.isQuestCompleted = true;
                    SaveString();
                    StartCoroutine(GetQuestCompletePrize(quest.Prize));
                    // TaskObj has just been replaced, so further decrements would only change
                    // objects no longer in the list.
                    break;
                }

            }
        }
    }


    /// <summary>
    /// Polls once a second until no PopUp-tagged object exists, then after a further pause shows
    /// the Quest Complete popup, counts the completion, plays its sound, logs it and grants Prize
    /// as XP.
    /// </summary>
    IEnumerator GetQuestCompletePrize(int Prize)
    {

        while (GameObject.FindWithTag("PopUp")){
            yield return new WaitForSeconds(1f);
        }


        if (!GameObject.FindWithTag("PopUp")){
            yield return new WaitForSeconds(2.5f);
            // A prize that waited alongside this one may have opened its popup meanwhile.
            while (GameObject.FindWithTag("PopUp")){
                yield return new WaitForSeconds(1f);
            }

            GameObject QuestComplete = (GameObject)Instantiate(Resources.Load("UI/Quest Complete"), Vector3.zero, Quaternion.identity);

            UserPrefs.QuestCompleted ++;

            SingletonForScripts<SoundManager>.Instance.playGameEffectSound("QuestComplete");

            // The event carries the running count, for example 'GamePlay:QuestCompleted 4' on the
            // fourth completion.
            SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:QuestCompleted " + UserPrefs.QuestCompleted);


            QuestComplete.GetComponent<PopUp>().Value = Prize;

            levelManager.IncreaseInXp(Prize); 


            yield return new WaitForSeconds(1f);

        }
        yield return null;
    }

}
