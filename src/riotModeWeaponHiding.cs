using UnityEngine;

/// <summary>
/// Only a firsttime flag, which nothing in the class reads.
/// </summary>
public class riotModeWeaponHiding : MonoBehaviour {

    #region private_members
    private bool firsttime = true;
    #endregion

    #region UnityInbuilt

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
