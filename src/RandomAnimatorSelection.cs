/*
 * On Awake, gives this object's Animator one of two controllers at random.
 */
using UnityEngine;

public class RandomAnimatorSelection : MonoBehaviour {
	
	public RuntimeAnimatorController animatorNo1;
	public RuntimeAnimatorController animatorNo2;
	Animator animator;
	void Awake()
	{
		animator = gameObject.GetComponent<Animator> ();
		// Range(0,10) yields 0–9, and five of those are even, so the odds are equal.
		if (Random.Range (0, 10) %2 == 0) 
		{
			animator.runtimeAnimatorController = animatorNo1;
		}
		else 
		{
			animator.runtimeAnimatorController = animatorNo2;
		}
	}
}
