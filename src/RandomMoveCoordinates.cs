/*
 * Selects which axes, if any, random movement may use.
 */
using UnityEngine;

public enum RandomMoveCoordinates { None, XY, XZ, YZ, XYZ };
