/*
 * Tile flip and rotation bit flags in bits 24 to 26.
 */
using UnityEngine;

[System.Flags]
public enum tk2dTileFlags
{
		None = 0,
		FlipX = 16777216,		// 1<<24
		FlipY = 33554432,		// 1<<25
		Rot90 = 67108864		// 1<<26
}
