/*
 * Holds an animal's stats behind get/set pairs and drives its Animator by state name.
 * PlayAnimation first clears all of its one-shot triggers. It then either sets the Walk and Sneak
 * blend floats for a movement state or fires the single trigger named by the string.
 */
using UnityEngine;

public class Animal : MonoBehaviour {
	/// <summary>
	/// These fields are read and written only through the methods below, and only setHealthPack
	/// changes its input before storing it.
	/// </summary>
	private float  health;
	private int healthPack;
	private int Speed;
	private float damageAmount;

	public bool isFemale;
	/// <summary>
	/// PlayAnimation uses this with no null check, so it has to be assigned before the first call.
	/// </summary>
	public Animator CharactorAnimator;
	public bool AnimationIsPlaying = false;
	
	/// <summary>
	/// Clearing every trigger first stops a trigger set by an earlier call, but not yet consumed,
	/// from firing after this one. A string that matches no case changes nothing beyond that reset.
	/// </summary>
	public void PlayAnimation (string value) {
		CharactorAnimator.ResetTrigger("Attack");
		CharactorAnimator.ResetTrigger("Attack Left");
		CharactorAnimator.ResetTrigger("AttackLeftStill");
		CharactorAnimator.ResetTrigger("AttackRightStill");
		CharactorAnimator.ResetTrigger("JumpAttack");
		CharactorAnimator.ResetTrigger("PounceAttack");
		CharactorAnimator.ResetTrigger("Roar");
		CharactorAnimator.ResetTrigger("Sleep");
		CharactorAnimator.ResetTrigger("Wakeup");
		CharactorAnimator.ResetTrigger("Pee");
		CharactorAnimator.ResetTrigger("Mate");
		CharactorAnimator.ResetTrigger("Rest");
		CharactorAnimator.ResetTrigger("Eat");
		CharactorAnimator.ResetTrigger("Hit");
		CharactorAnimator.ResetTrigger("Death");
		CharactorAnimator.ResetTrigger("Rest");
		
		// The movement cases only set floats: Idle, Walk and Run set Walk to 0, 0.3 and 1 with
		// Sneak 0. Sneak sets Walk 1 and Sneak 0.5, and Swim sets both to 1. Every other case
		// fires the trigger with the same name.
		switch(value){
			
		case "Idle":
			CharactorAnimator.SetFloat ("Walk", 0f);
			CharactorAnimator.SetFloat ("Sneak", 0f);
			break;
			
		case "Walk":
			CharactorAnimator.SetFloat ("Walk", 0.3f);
			CharactorAnimator.SetFloat ("Sneak", 0);
			break;
			
		case "Run":
			CharactorAnimator.SetFloat ("Walk", 1f);
			CharactorAnimator.SetFloat ("Sneak", 0);
			break;
			
		case "Sneak":
			CharactorAnimator.SetFloat ("Walk", 1f);
			CharactorAnimator.SetFloat ("Sneak", 0.5f);
			break;
			
		case "Swim":
			CharactorAnimator.SetFloat ("Walk", 1);
			CharactorAnimator.SetFloat ("Sneak", 1);
			break;
			
		case "Death":
			CharactorAnimator.SetTrigger("Death");
			break;
			
		case "Eat":
			CharactorAnimator.SetTrigger("Eat");
			break;
			
		case "Attack":
			CharactorAnimator.SetTrigger("Attack");
			break;
			
		case "Attack Left":
			CharactorAnimator.SetTrigger("Attack Left");
			break;

		case "AttackLeftStill":
			CharactorAnimator.SetTrigger("AttackLeftStill");
			break;

		case "AttackRightStill":
			CharactorAnimator.SetTrigger("AttackRightStill");
			break;

		case "JumpAttack":
			CharactorAnimator.SetTrigger("JumpAttack");
			break;

		case "PounceAttack":
			CharactorAnimator.SetTrigger("PounceAttack");
			break;

		case "Roar":
			CharactorAnimator.SetTrigger("Roar");
			break;

		case "Sleep":
			CharactorAnimator.SetTrigger("Sleep");
			break;

		case "Wakeup":
			CharactorAnimator.SetTrigger("Wakeup");
			break;

		case "Pee":
			CharactorAnimator.SetTrigger("Pee");
			break;

		case "Mate":
			CharactorAnimator.SetTrigger("Mate");
			break;

		case "Rest":
			CharactorAnimator.SetTrigger("Rest");
			break;
			
		case "Hit":
			CharactorAnimator.SetTrigger("Hit");
			break;
		}
		
	}
	
	public void setHealth(float Value)
	{
		this.health = Value;
	}
	
	public float getHealth()
	{
		return this.health;
	}
	
	public void setHealthPack(int Value)
	{
		// Caps the count at 3 with no lower bound, so 5 is stored as 3 while 0 or a negative value
		// is kept as given.
		if(Value > 3)
		{
			Value = 3;
		}
		this.healthPack = Value;
	}
	
	public int getHealthPack()
	{
		return this.healthPack;
	}
	
	public void setSpeed(int Value)
	{
		this.Speed = Value;
	}
	
	public int getSpeed()
	{
		return this.Speed;
	}
	
	public void setDamageAmount(float Value)
	{
		this.damageAmount = Value;
	}
	
	public float getDamageAmount()
	{
		return this.damageAmount;
	}
}
