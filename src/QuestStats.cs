/*
 * Fills three quest panels with the first entry of each QuestManager list: Mission1 shows the
 * first task, Mission2 the first kill quest and Mission3 the first eat quest. It refreshes on
 * Start, on every enable and whenever QuestManager saves after a completion, so counts shown
 * between those moments can be stale.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestStats : MonoBehaviour {

    public GameObject Mission1;
    public GameObject Mission2;
    public GameObject Mission3;

    /// <summary>
    /// On the first activation OnEnable runs before Start, so the panels are filled twice.
    /// </summary>
    void Start()
    {
        UpdateTast();
      
    }

    void OnEnable()
    {
        UpdateTast();   
    }

    /// <summary>
    /// Children are found by the names Discription, Data/Prize and Data/Number; renaming one makes
    /// FindChild return null and the next GetComponent throw. An empty list leaves its panel
    /// showing the previous text.
    /// </summary>
    public void UpdateTast()
    {
        if (SingletonForScripts<QuestManager>.Instance.TaskObj.Count > 0)
        {
            Mission1.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Detail;
            Mission1.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Prize.ToString() + " XP";
            Mission1.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.TaskObj[0].Number.ToString();
        }

        if (SingletonForScripts<QuestManager>.Instance.KillObjects.Count > 0)
        {
            Mission2.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].Detail;
            Mission2.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].Prize.ToString() + " XP";
            Mission2.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.KillObjects[0].killNumberOfObject.ToString();
        }

        if (SingletonForScripts<QuestManager>.Instance.EatObj.Count > 0)
        {
            Mission3.transform.FindChild("Discription").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].Detail;
            Mission3.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].Prize.ToString() + " XP";
            Mission3.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text = SingletonForScripts<QuestManager>.Instance.EatObj[0].EatNumber.ToString();
        }

    }
	
}
