/*
 * Declares a MonoBehaviour with no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class princessSpawnManager : MonoBehaviour  {

    #region EditorValues
    #endregion

    #region private_members
    #endregion


}
