/*
 * Shows the saved progress of one game mode on a menu tile: on Start, isEscapeLevel picks either
 * the escape or the riot level from PreferenceManager, and that level sets the bar's x scale as
 * level/22 and the label text.
 */
using UnityEngine;

public class ModeIni : MonoBehaviour {

    public GameObject locked;
    public GameObject Unlocked;
    public bool isEscapeLevel;
    public Transform Levelbar;

    public TextMesh Levelvalue;

    // Use this for initialization
    void Start()
    {
        ModeInitalizer();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ModeInitalizer()
    {
        if (isEscapeLevel)
        {
            
            // Level 11 gives an x scale of 0.5, and level 22 fills the bar.
            Levelbar.localScale = new Vector3(PreferenceManager.getEscapeLevel()/22f, 1, 1);

            Levelvalue.text = PreferenceManager.getEscapeLevel().ToString();
        }


        else
        {
         
           Levelbar.localScale =new Vector3(PreferenceManager.getRiotLevel()/22f,1,1);
            
            Levelvalue.text = PreferenceManager.getRiotLevel().ToString();
            
        }

    }

    public void Tweena() {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.05f, 1.05f, 1.05f), "time", 0.5f, "looptype", iTween.LoopType.pingPong));
    }
}
