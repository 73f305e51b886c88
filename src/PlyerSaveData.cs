/*
 * Sets up a play session. It loads saved preferences, then either creates the starting fox and its
 * first record, or rebuilds the player and up to two partners from saved records. Afterwards it
 * starts the managers, the cub, the tutorial and the pride list. Records are pipe-separated
 * strings "ID|Name|Gender|Position|Color" in a Hashtable keyed "1", "2" and so on; SaveUnit and
 * RemoveUnit rely on keys running from 1 without gaps and keep them that way. Every change is
 * copied to UserPrefs and saved through SaveRecord.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlyerSaveData : MonoBehaviour {

    public Transform PlayerStartPosition;
    public GameObject AllAnimals;
    public List<GameObject> Pride;
    public string RecordString;
    private GameObject fox;
    private int count;
    private string Name;
    private string ID;

    public Hashtable PlayerRecord = new Hashtable();
    Controller foxController;

	// Use this for initialization
	void Start () {

        UserPrefs.Load();
        // When FirstTimeGameRun is false a fresh fox is spawned and its record stored under the
        // next key, "1" for an empty table; otherwise the saved records are loaded.
        if (UserPrefs.FirstTimeGameRun == false)
        {
            Name = Constants.Main_Lion_Names[0];
            count = PlayerRecord.Count;
            fox = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerFox"), PlayerStartPosition.position, Quaternion.identity);
            // Random.Range with ints excludes the upper bound, so the name gets a number from 1 to
            // 14 appended.
            ID = Name + Random.Range(1, 15);
            RecordString = ID + "|" + Name + "|" + "M" + "|" + PlayerStartPosition.position.ToString() + "|" + fox.transform.FindChild("Red Fox").GetComponentInChildren<SkinnedMeshRenderer>().material.color.ToHexStringRGB();
            PlayerRecord.Add((++count).ToString(), RecordString);
            SaveRecord();
            foxController = fox.GetComponent<Controller>();
            foxController.Data = RecordString;
            foxController.SetData();

            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = fox.transform.FindChild("FollowTarget").transform;
        }
        else
        {
            LoadRecord();
        }
        QuestManager.Instance.setQuest();
        GameManager.Instance.LoadDataAfterUserPrefLoad();
        AllAnimals.SetActive(true);
        GameManager.Instance.SpecialAttackButtons();
        UIReferenceManager.Instance.HideHud();
        StartCoroutine(startTutorialWithdelay());
        // From level index 6 up, an owned cub that has not grown up appears as an adult partner
        // instead; otherwise ActiveCub spawns the cub only if one is owned.
        if (UserPrefs.CurrentLevel>=6 && UserPrefs.hasCub && !UserPrefs.isGrownCubUp) ActiveCubAsPartner();
        else ActiveCub();
        QualitySetting.Instance.Start();
        GameManager.Instance.SetGameState(GameManager.GameState.GamePlay);
        SetPride();
        GAManager.Instance.LogDesignEvent("GamePlay:Start");



    }
    IEnumerator startTutorialWithdelay()
    {
        yield return new WaitForSeconds(1f);
        UIReferenceManager.Instance.ShowHud();
        GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().Tutorial_Start();
    }
    /// <summary>
    /// Overwrites the record whose ID field is the given ID, or else appends it under the next
    /// number.
    /// </summary>
    public void SaveUnit(string ID, string Name, string Gender, Vector3 StartPosition,string tintColor)
    {
        Debug.Log("Start position is : "+StartPosition);
        count = PlayerRecord.Count;
        RecordString = ID + "|" + Name + "|" + Gender + "|" + StartPosition.ToString() + "|" + tintColor;
        // Keys "1" to Count are probed; the first record whose ID field matches is replaced in
        // place and saved, so re-saving a unit keeps its key.
        for (int i = 0; i < count; i++)
        {

            if ((PlayerRecord[string.Empty + (i + 1)] != null) && PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0] == ID)
            {
                Debug.Log("This id is there : " + ID);
                PlayerRecord[string.Empty + (i + 1)] = RecordString;
                SaveRecord();
                return;
            }
        }

        // A new unit takes key Count + 1: with "1" and "2" present it becomes "3".
        PlayerRecord.Add((++count).ToString(), RecordString);
        GAManager.Instance.LogDesignEvent("GamePlay:Pride "+count);
        SaveRecord();
    }
    /// <summary>
    /// Removes the record whose ID field is the given ID; the records after it move down one
    /// number, so the keys stay "1" to Count.
    /// </summary>
    public void RemoveUnit(string ID)
    {
        count = PlayerRecord.Count;
        // Example: with records "1", "2", "3" and a match at "2", record "3" is copied into "2"
        // and key "3" is removed; only the first match is removed.
        for (int i = 1; i <= count; i++)
        {
            if ((PlayerRecord[string.Empty + i] != null) && PlayerRecord[string.Empty + i].ToString().Split('|')[0] == ID)
            {
                for (; i < count; i++)
                {
                    PlayerRecord[string.Empty + i] = PlayerRecord[string.Empty + (i + 1)];
                }
                PlayerRecord.Remove(string.Empty + count);
                SaveRecord();
                return;
            }
        }
    }
    public void ActiveCub()
    {
        if (UserPrefs.hasCub)
        {
            Instantiate(Resources.Load("FOXNPC/Cub"), GameObject.Find("Cub Area").transform.position, Quaternion.identity);
        }
    }

    public void ActiveCubAsPartner()
    {
        // The flags are changed and saved, so the promotion happens once and ActiveCub no longer
        // spawns the cub. The partner appears offset by (15, 0, -15) from the leader with a random
        // name from Lion_Names.
        UserPrefs.hasCub = false;
        UserPrefs.isGrownCubUp = true;

        GameObject grownCub=(GameObject)Instantiate(Resources.Load("FOXNPC/FoxMalePartner"), GameObject.FindWithTag("Player").transform.position + new Vector3(15, 0, -15), Quaternion.identity);
        grownCub.GetComponent<Controller>().Name = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
        grownCub.gameObject.name = grownCub.GetComponent<Controller>().Name;
        UserPrefs.Save();
    }
    public void SaveRecord()
    {
        UserPrefs.PlayerRecord = PlayerRecord;
        UserPrefs.Save();
    }
    public void LoadRecord()
    {
        UserPrefs.Load();
        PlayerRecord = UserPrefs.PlayerRecord;

        // Only keys "1" to "3" are read. Key "1" must exist and becomes the player at the start
        // position; keys "2" and "3", when present, become male or female partners according to
        // the gender field.
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                fox = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerFox"), PlayerStartPosition.position, Quaternion.identity);
                foxController = fox.GetComponent<Controller>();
                foxController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                foxController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                foxController.SetData();
                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = fox.transform.FindChild("FollowTarget").transform;
            }
            else
            {
                if (PlayerRecord[string.Empty + (i + 1)] != null)
                {

                    // Records with a gender other than "M" or "F" leave fox pointing at the
                    // previous object.
                    if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "M")
                    {
                        fox = (GameObject)Instantiate(Resources.Load("FOXNPC/FoxMalePartner"), Vector3.zero, Quaternion.identity);
                        foxController = fox.GetComponent<Controller>();
                        foxController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                        foxController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                        foxController.SetData();


                    }
                    if (PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[2] == "F")
                    {
                        fox = (GameObject)Instantiate(Resources.Load("FOXNPC/FoxFemalePartner"), Vector3.zero, Quaternion.identity);
                        foxController = fox.GetComponent<Controller>();
                        foxController.DataKey = PlayerRecord[string.Empty + (i + 1)].ToString().Split('|')[0];
                        foxController.Data = PlayerRecord[string.Empty + (i + 1)].ToString();
                        foxController.SetData();

                    }
                    // Partners are spawned at the origin; turning the NavMeshAgent off and on
                    // makes it place itself on the navmesh again after SetData has run.
                    fox.GetComponent<NavMeshAgent>().enabled = false;
                    fox.GetComponent<NavMeshAgent>().enabled = true; 
                }

            }

        }
    }
    
    public void SetPride()
    {
        // Rebuilt from scratch on each call: the "Player" object first, then each object tagged
        // "PlayerPartner" in the order Unity returns them.
        this.Pride = new List<GameObject>();
        this.Pride.Add(GameObject.FindWithTag("Player"));
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("PlayerPartner"))
        {
            this.Pride.Add(g);
        }
    }
}
