/*
 * At start, passes inspector speed, health and damage to inherited setters and caches the
 * Animator.
 */
using UnityEngine;

public class Player : Animal
{
	public int speed, damge, Health;
	public bool IsDeath = false;
	public bool isActive = false;
	
	public bool isAIActive = false;

	void Start()
	{
		setSpeed (speed);

		setHealth (Health);

		setDamageAmount (damge);

		CharactorAnimator = GetComponent<Animator>();

	}
}
