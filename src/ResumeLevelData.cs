/*
 * Serializable record pairing a level number with the tray item types for that level.
 */
using UnityEngine;

[System.Serializable]
public class ResumeLevelData {

    public int levelNumber;
    public TrayItems.objectType[] Items;
}
