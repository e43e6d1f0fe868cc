using UnityEngine;

/// <summary>
/// Bobs up and down forever on level 2, or on any level when isforall is set; otherwise it hides
/// itself.
/// </summary>
public class point_arrow : MonoBehaviour {
    public bool isforall;
	// Use this for initialization
	void Start ()
    {
        if (Constants.Selected_Level == 2 || isforall)
        {
            LeanTween.moveLocalY(gameObject, 1f, 0.75f).setLoopPingPong();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
