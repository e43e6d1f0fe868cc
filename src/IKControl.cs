using UnityEngine;

/// <summary>
/// Hand IK helper; the ikActive flag is static, so all instances switch together.
/// </summary>
[RequireComponent(typeof(Animator))]

public class IKControl : MonoBehaviour {
	
	protected Animator animator;
	
	public static bool ikActive = false;
	public Transform rightHandObj = null;
	public Transform leftHandObj = null;
	
	
	
	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	
	
	//a callback for calculating IK
	void OnAnimatorIK()
	{
		
	}
	
	void LateUpdate(){
		if(ikActive)
		{
			
		}
	}
	
	/// <summary>
	/// Full weight pins the right hand to its IK goal; zero returns it to animation. Needs an
	/// Animator, found in Start.
	/// </summary>
	public void RightHandIK(){
		if(animator) {
			
			//if the IK is active, give the right hand goal full weight
			if(ikActive) {
				
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
					animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);	
				
				
				
			}
				
			//if the IK is not active, release the right hand goal
			else {		
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
				
				
				
				
			}
		}
	}
	
	/// <summary>
	/// Same as RightHandIK for the left hand.
	/// </summary>
	public void LeftHandIK(){
		if(animator) {
			
			//if the IK is active, give the left hand goal full weight
			if(ikActive) {
				
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,1);
					animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,1);	
				
				
				
			}
				
			//if the IK is not active, release the left hand goal
			else {		
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,0);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,0); 
				
				
				
				
			}
		}
	}
	
	
}
