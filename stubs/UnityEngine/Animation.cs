// Stand-in for UnityEngine.Animator (the Unity engine is not rebuilt; nothing is animated): keeps
// its parameters, the triggers set and the last state played; animation events are sent by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
	public enum HumanBodyBones { Hips, Head = 10, LeftHand = 17, RightHand = 18 }

	public class RuntimeAnimatorController : Object { }
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();

		public bool applyRootMotion;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public Avatar avatar;
		/// <summary>The stand-in's record: the last state asked for by Play or CrossFade.</summary>
		public string lastPlayedState { get; private set; }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		/// <summary>A trigger stays set (GetBool reads it) until ResetTrigger, as no state machine consumes it.</summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }

		public void Play(string stateName) { lastPlayedState = stateName; }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = lastPlayedState, length = 1f }; }

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikWeights[goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return ikWeights.TryGetValue(goal, out float w) ? w : 0f; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtPosition(Vector3 position) { }
		public Transform GetBoneTransform(HumanBodyBones bone) { return transform; }
	}
}
