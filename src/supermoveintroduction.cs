/*
 * Drives the super-move tutorial through coroutines that poll shared Constants flags. Start waits
 * one second, and then on the tutorial level it shows the super-move enemies. If the tutorial is
 * not yet recorded as done, Start also hides the super-move button and runs PickGun, which waits
 * in turn for enemyWithGun, pickGun and getDiamond while updating TutorialMsg. Setting
 * pingTutorial starts startSuperMoveTutorial. Outside tutorial mode, that coroutine makes every
 * enemy follow and shows the button. In tutorial mode, it waits for the enemies to arrive, circles
 * a hand until all are killed, and records the tutorial as done.
 */
using UnityEngine;
using System.Collections;

public class supermoveintroduction : MonoBehaviour
{
    public CNJoystick joystick;
    public GameObject supermoveEnemies;
    public Collider AttackButton;
    public GameObject SuperMoveButton;
    public GameObject HandAnim;
    public GameObject rotateAround;
    public GameObject[] enemies;
    public bool pingTutorial;
    public bool isTutorial;
    public GameObject TutorialMsg;
    public Controller3DExample controller3DExample;
    public GameObject collider;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        Constants.enemySound = false;
            if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
            {
                SuperMoveButton.SetActive(false);
                supermoveEnemies.SetActive(true);
                StartCoroutine(PickGun());
                TutorialMsg.SetActive(false);
            }
            else if (Constants.Selected_Level == Constants.superMoveTutorial)
            {
                supermoveEnemies.SetActive(true);
                TutorialMsg.SetActive(false);
            }
    }

    void Update()
    {
        if (pingTutorial)
        {
            // The flag is cleared first, so each setting of pingTutorial starts exactly one
            // coroutine.
            pingTutorial = false;
            StartCoroutine(startSuperMoveTutorial());
        }
    }

    IEnumerator PickGun()
    {
        collider.SetActive(true);
        while (Constants.enemyWithGun == false)
        {
            yield return new WaitForEndOfFrame();
            TutorialMsg.SetActive(true);
        }
        TutorialMsg.SetActive(true);
        TutorialMsg.GetComponent<TextMesh>().text = "Pick up his gun.";
        // Resets the shared step counter, which tutorialEnemyCatch increments when an enemy
        // catches the player.
        Constants.tutorialIncremental = 0;

        while (Constants.pickGun == 0)
        {
            yield return new WaitForEndOfFrame();
        }
        // Once pickGun becomes nonzero, the extra object enabled at the start of PickGun is hidden
        // again.
        collider.SetActive(false);
        TutorialMsg.GetComponent<TextMesh>().text = " ";
        while (Constants.getDiamond == false)
        {
            yield return new WaitForEndOfFrame();
        }
        TutorialMsg.GetComponent<TextMesh>().text = " ";



    }
    IEnumerator startSuperMoveTutorial()
    {

        int count = 0;

        if (!isTutorial)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemies[i].GetComponent<superMoveFollow>().startFollow = true;
            }
            SuperMoveButton.SetActive(true);
        }
        else
        {
            if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
            {
                SuperMoveButton.SetActive(false);
                AttackButton.enabled = false;
                for (int i = 0; i < enemies.Length; i++)
                {
                    enemies[i].GetComponent<superMoveFollow>().startFollow = true;
                }

                // Waits until every enemy has arrived, counted by superMoveFollow in
                // superMoveEnemyCount, or until 100 polls of 0.1 seconds have passed, which is
                // about ten seconds.
                while (Constants.superMoveEnemyCount < enemies.Length && count < 100)
                {
                    count++;
                    yield return new WaitForSeconds(0.1f);
                }

                TutorialMsg.GetComponent<TextMesh>().text = " ";
                GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(true);
                TutorialMsg.SetActive(true);
                TutorialMsg.GetComponent<TextMesh>().text = "Rotate Firing Joystick.";
                SuperMoveButton.SetActive(true);
                HandAnim.SetActive(true);
                // The hand turns one degree per frame about the z axis through rotateAround, so a
                // full circle takes 360 frames; it keeps turning until enemieskilledinSession
                // reaches the number of enemies.
                while (Constants.enemieskilledinSession < enemies.Length)
                {
                    HandAnim.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 1);
                    yield return new WaitForEndOfFrame();
                }
                TutorialMsg.SetActive(false);
                controller3DExample.JamJoystick=false;
                HandAnim.SetActive(false);
                PreferenceManager.setSuperMoveTutorial();
            }

        }
    }
}
