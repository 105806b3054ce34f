/*
 * Drives an Animator through five states by setting its bool parameters: each public method sets
 * its own bool true and the other four false, so afterwards only one is on. Start must cache the
 * Animator before any of these methods is called.
 */
using UnityEngine;

public class animationController_Me : MonoBehaviour {
	Animator anim;
	
	// Use this for initialization
	void Start () {
	// Taken from the same GameObject this script is on.
	anim=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PikAnim()
	{
		anim.SetBool("Pik",true);
		anim.SetBool("PikIdle",false);
		// This parameter is spelled pikWalk with a lowercase p in every method, unlike Pik and
		// PikIdle.
		anim.SetBool("pikWalk",false);
		
		anim.SetBool("MyIdle",false);
		anim.SetBool("MyWalk",false);
		
		print ("PIk");
	}
	
	public void IdlePikAnim()
	{
		anim.SetBool("Pik",false);
		anim.SetBool("pikWalk",false);
		anim.SetBool("MyIdle",false);
		anim.SetBool("MyWalk",false);
		anim.SetBool("PikIdle",true);
		
		print ("PIk idle");
	}
	
	public void PikWalkAnim()
	{
		anim.SetBool("Pik",false);
		
		anim.SetBool("PikIdle",false);
		anim.SetBool("MyIdle",false);
		anim.SetBool("MyWalk",false);
		
		
		anim.SetBool("pikWalk",true);
		
		print ("PIkidle");
	}
	
	public void MyIdle()
	{
		anim.SetBool("Pik",false);
		anim.SetBool("PikIdle",false);
		anim.SetBool("pikWalk",false);
		
		
		anim.SetBool("MyWalk",false);
		
		anim.SetBool("MyIdle",true);
	}
	
	public void MyWalk()
	{
		anim.SetBool("Pik",false);
		anim.SetBool("PikIdle",false);
		anim.SetBool("pikWalk",false);
		
		anim.SetBool("MyIdle",false);
		
		anim.SetBool("MyWalk",true);
	}
}
