/*
 * Stores one tutorial step number on its object, defaulting to zero.
 */
using UnityEngine;

public class TutorialSteps : MonoBehaviour {
    public int tutorialStepNo = 0;
}
