/*
 * Two seconds after start, hides the punch and kick buttons and shows them again only when the
 * selected level appears in PunchLevels, except on the fight tutorial level before its stored
 * preference equals 1.
 */
using UnityEngine;

public class punchEnable : MonoBehaviour
{
    //=================================== Unity UI Components===========================
    public GameObject punchButton, kickbutton;
    public int[] PunchLevels;
    void Start()
    {
        //==================================Calling Functions===============================
        Invoke("EnableStrangle", 2f);
        
    }
    void Update()
    {
        
    }
    private void EnableStrangle()
    {
        // Hidden first so that levels missing from PunchLevels leave both buttons off.
        punchButton.SetActive(false);
        kickbutton.SetActive(false);

        for (int i = 0; i < PunchLevels.Length; i++)
        {
            if (Constants.Selected_Level == PunchLevels[i])
            {
                punchButton.SetActive(true);
                kickbutton.SetActive(true);
                // This runs after the match, so the tutorial check overrides the enable above.
                if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial()!=1)
                {
                    punchButton.SetActive(false);
                    kickbutton.SetActive(false);
                }
            }
        }
    }
}
