/*
 * Reacts to the trigger volumes this character enters, stays in and leaves, showing and hiding
 * action buttons through the UIReferenceManager singleton and remembering the object each action
 * would apply to. OnTriggerEnter shows buttons and records targets, OnTriggerStay re-shows a few
 * of them every physics step, and OnTriggerExit hides them and clears the references, so all three
 * share the can flags, the target fields and inDenArea. When the Controller is not the active one,
 * the handlers ignore every tag but Water, which only sinks or raises the NavMeshAgent.
 * Special-attack pickups are counted in UserPrefs, saved and destroyed on contact.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerCollisionSystem : MonoBehaviour 
{
	public bool inDenArea;
	public bool isSwim ,canEat, canDrink,isSprint,isSneak,ishitRagdoll,canAttack;
	public GameObject TargetObject,DenObject,MateObject,TargetEatObject,ClanObject;
	/// <summary>
	/// Fetched in Awake; Start and every trigger handler read its isActive, so a Controller must
	/// sit on the same object.
	/// </summary>
	private Controller _controller;




    public GameObject RaddollBones;
	
	public GameObject target;
    Vector3 curNormal = Vector3.up;
    float curDir;
    public float turn;

	void Awake()
	{
		_controller = GetComponent<Controller> ();
		isSwim = false;
		isSneak = false;
	}
	
	void Start()
	{

		// Only the active character hides these buttons at start, so each appears only after a
		// matching trigger is entered.
		if (_controller.isActive)
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
		}
	}


	void OnTriggerEnter(Collider other) 
	{
		// Inactive characters skip all UI work; entering Water drops the agent's base offset to
		// -0.7, and OnTriggerExit sets it back to 0.03.
		if(_controller.isActive == false)
		{
			if(other.gameObject.tag == "Water")
			{
				gameObject.GetComponent<UnityEngine.NavMeshAgent>().baseOffset = -0.7f;	
				
			}
            return;
		}

		//\\ Activate the Button
		//------------------
		if(other.gameObject.tag == "DenArea")
		{
			inDenArea = true;
			DenObject = other.gameObject;
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("DenStats");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Storage");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("StorageButton");
			other.GetComponent<DenScript>().DisplayStats();

		}
		
		// Pee is offered at a den not owned and Sleep at an owned one; both hide when the DenArea
		// is left.
		if(other.gameObject.tag == "DenArea" && !other.gameObject.GetComponent<DenScript>().OwnDen)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");

		}
		if(other.gameObject.tag == "DenArea" && other.gameObject.GetComponent<DenScript>().OwnDen)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");
		}



		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
			canEat = true;
			TargetEatObject = other.gameObject;
			// Fruit and meat pick different Eat icons and get a marker prefab parented one unit
			// above the carcass; checking for the clone name stops a second marker on re-entry,
			// and OnTriggerExit destroys the marker by that same name.
			if (TargetEatObject.gameObject.name.Contains("Fruit"))
			{
				if(TargetEatObject.transform.FindChild("StoreFruit(Clone)") == null)
				{
					SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("Icon1").GetComponent<Image>().enabled = false;
					SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("Icon2").GetComponent<Image>().enabled = true;
					GameObject FruitStore = (GameObject)Instantiate(Resources.Load("Collect/StoreFruit"));
					FruitStore.transform.parent = TargetEatObject.transform;
					FruitStore.GetComponent<RectTransform>().localPosition = new Vector3(0,1,0);
				}
			}
			else
			{
				if(TargetEatObject.transform.FindChild("StoreMeat(Clone)") == null)
				{
					SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("Icon1").GetComponent<Image>().enabled = true;
					SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("Icon2").GetComponent<Image>().enabled = false;
					GameObject MeatStore = (GameObject)Instantiate(Resources.Load("Collect/StoreMeat"));
					MeatStore.transform.parent = TargetEatObject.transform;
					MeatStore.GetComponent<RectTransform>().localPosition = new Vector3(0,1,0);
				}
			}
		}


		if(other.gameObject.tag == "Cub")
		{
			if(other.gameObject.GetComponent<GrabObject>() && other.gameObject.GetComponent<GrabObject>().isDragAble == true)
			{
				SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Grab");
			}
			// A cub shares TargetEatObject with carcasses, so whichever trigger was entered last
			// owns the field, and leaving the cub clears it.
			TargetEatObject = other.gameObject;
		}


		// Joining is offered only while fewer than Constants.MaxPartnerCount objects in the scene
		// carry the PlayerPartner tag.
		if(other.gameObject.tag =="JoinClan" && getPartnerCount() < Constants.MaxPartnerCount )
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
			ClanObject = other.gameObject;
		}

		if(other.gameObject.tag =="PlayerPartnerUnJoined" && getPartnerCount() < Constants.MaxPartnerCount )
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
			ClanObject = other.gameObject;
		}

		if(other.gameObject.tag == "Water")
		{
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Water");
			isSwim = true;
			// Water resets stamina, raises the first capsule's center to y 0.5 and swaps Sprint
			// for Drink; leaving restores y 0.31 and Sprint.
			_controller.ResetStamina();
			GetComponents<CapsuleCollider>()[0].center = new Vector3(0,0.5f,0.02f);
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Drink");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sprint");
			canDrink = true;
		}

		// inDenArea and DenObject are set and cleared together, so DenObject is only read here
		// while a den is recorded.
		if(inDenArea==true && DenObject.GetComponent<DenScript>().OwnDen == true)
		{
			if(other.gameObject.tag == "PlayerPartner" && other.gameObject.GetComponent<Controller>().IsDeath == false
			   && other.gameObject.GetComponent<Controller>().isFemale == true && UserPrefs.CurrentLevel >= 0)
			{
				SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Mate");
				MateObject = other.gameObject;
			}
		}

		// Sneak is withheld while sprinting; OnTriggerStay offers it once isSprint turns false
		// inside the area.
		if(other.gameObject.tag == "SneakArea" && isSprint == false)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
		}

		if(other.gameObject.tag == "Graveyard")
		{
			SingletonForScripts<EffectReferance>.Instance.ShowEffect("DustStorm");
		}

		if(other.gameObject.tag == "ElectricAttack")
		{
			// The counter is saved before the pickup is destroyed; a Power Up text then appears at
			// a random x from -150 to 149 and is destroyed after one second.
			UserPrefs.ElectricAttack++;
			UserPrefs.Save();
			Destroy(other.gameObject);
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindElectricAtack");
			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");

			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();

			GameObject _TextObject = (GameObject)Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity);
			_TextObject.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150,150),0,0);
			_TextObject.GetComponentInChildren<Text>().text = "Power Up";
			Destroy(_TextObject,1.0f);
		}

		// Same flow as ElectricAttack, with its own saved counter and quest task.
		if(other.gameObject.tag == "PowerAttack")
		{
			UserPrefs.PowerAttack++;
			UserPrefs.Save();
			Destroy(other.gameObject);
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindPowerAtack");
			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();

			GameObject _TextObject = (GameObject)Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity);
			_TextObject.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150,150),0,0);
			_TextObject.GetComponentInChildren<Text>().text = "Power Up";
			Destroy(_TextObject,1.0f);
		}
		
	}

	void OnTriggerExit(Collider other) 
	{
		
		// Mirrors the enter guard: an inactive character only restores its agent offset after
		// leaving water.
		if(_controller.isActive == false)
		{
			if(other.gameObject.tag == "Water")
			{
				gameObject.GetComponent<UnityEngine.NavMeshAgent>().baseOffset = 0.03f;
			}
            return;
		}
		// Leaving a JumpPosition volume, not entering it, plays the jump attack.
		if(other.gameObject.tag == "JumpPosition")
		{
			_controller.PlayAnimation("JumpAttack");
		}

		if(other.gameObject.tag == "DenArea")
		{
			inDenArea = false;
			DenObject = null;
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("DenStats");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("StorageButton");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Storage");
		}

		// This class only ever clears canAttack and TargetObject.
		if(other.gameObject.tag == "Enemy")
		{
			canAttack = false;
			TargetObject = null;
		}
		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
			// TargetEatObject is tested first because leaving a Cub trigger can already have set
			// it to null.
			if(TargetEatObject  && TargetEatObject.transform.FindChild("StoreFruit(Clone)"))
			{
				Destroy(TargetEatObject.transform.FindChild("StoreFruit(Clone)").gameObject);
			}
			if(TargetEatObject && TargetEatObject .transform.FindChild("StoreMeat(Clone)"))
			{
				Destroy(TargetEatObject.transform.FindChild("StoreMeat(Clone)").gameObject);
			}
			canEat = false;
			TargetEatObject = null;
		}
		
		if(other.gameObject.tag =="JoinClan")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
			ClanObject = null;
		}
		if(other.gameObject.tag =="PlayerPartnerUnJoined")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
			ClanObject =null;
		}
		
		if(other.gameObject.tag == "Water")
		{
			isSwim = false;
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
			GetComponents<CapsuleCollider>()[0].center = new Vector3(0,0.31f,0.02f);
			canDrink = false;
		}

		if(other.gameObject.tag == "SneakArea")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sneak");
			isSneak = false;
		}
		
		// MateObject is kept while _controller.isMate is true, so a mate in progress keeps its
		// partner after the button hides.
		if(other.gameObject.tag == "PlayerPartner" && other.gameObject.GetComponent<Controller>().isFemale == true)
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
			if(_controller.isMate == false)
			{
				MateObject = null;
			}
		}

		if(other.gameObject.tag == "Graveyard")
		{
			SingletonForScripts<EffectReferance>.Instance.HideEffect("DustStorm");

			// The Graveyard quest task is reported on leaving, not on entering.
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElephantGraveyard");
		}

		if(other.gameObject.tag == "Cub")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Grab");
			TargetEatObject = null;
		}
	}
	
	/// <summary>
	/// Runs every physics step inside a trigger and re-shows buttons another volume's exit may have
	/// hidden; leaving one of two overlapping Dead triggers hides Eat, and staying in the other
	/// shows it again.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{

		if(_controller.isActive == false)
		{
			return;
		}

		if(other.gameObject.tag == "DenArea" && !other.gameObject.GetComponent<DenScript>().OwnDen )
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");
		}
	
		// The ClanObject null check keeps the first clan object once recorded, unlike
		// OnTriggerEnter, which overwrites it.
		if(other.gameObject.tag =="JoinClan" && getPartnerCount() < Constants.MaxPartnerCount && ClanObject ==null)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
			ClanObject = other.gameObject;
		}
		
		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
			canEat = true;
			TargetEatObject = other.gameObject;
		}
		
		if(other.gameObject.tag == "Water")
		{
			canDrink = true;
		}

		if(other.gameObject.tag == "SneakArea"  && isSprint == false)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
		}



	}

	public void RagdollEffect()
	{
	}
    private void changeCam()
    {
        // Moves this object, not a camera, five units along negative world z.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 5f);
    }
	/// <summary>
	/// Turns the Animator back on, hides the ragdoll bones and clears ishitRagdoll, returning to
	/// the animated pose.
	/// </summary>
	void ResetEffect()
	{
        gameObject.GetComponent<Animator>().enabled = true;
        RaddollBones.SetActive(false);
        ishitRagdoll = false;
	}

	/// <summary>
	/// Counts PlayerPartner-tagged objects across the whole scene on every call.
	/// </summary>
	int getPartnerCount() { return GameObject.FindGameObjectsWithTag("PlayerPartner").Length; }


    /// <summary>
    /// Casts from target along the negated current normal, eases curNormal toward the hit normal at
    /// 4 × deltaTime per call, tilts target onto that slope and then pitches it by curDir; with
    /// curDir 355 and turn 10 it wraps to 5.
    /// </summary>
    void CheckSurfaceNormal()
    {
        if (target)
        {
            curDir = (curDir + turn) % 360f;

            RaycastHit hit;
            if (Physics.Raycast(target.transform.position, -curNormal, out hit))
            {
                curNormal = Vector3.Lerp(curNormal, hit.normal, 4f * Time.deltaTime);
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, curNormal);

                target.transform.rotation = rot * Quaternion.Euler(curDir, 0, 0);
            }
        }
    }
}
