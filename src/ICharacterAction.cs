/*
 * Defines the contract a character implements for per-frame updates, combat, movement and death.
 */
using UnityEngine;

public interface ICharacterAction {
	
	void Init ();
	void UpdateFrame();
	void Attack();
	void Die();
	void Move();
	void Gone();
	void Hit(int numberCombo);

	bool isDied();
}
