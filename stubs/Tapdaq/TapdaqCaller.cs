// Stand-in for the Tapdaq ad caller component (outside ad service): only holds the CurrentLevel
// callback the HUD registers.
using System;
using UnityEngine;

public class TapdaqCaller : MonoBehaviour
{
	public event Func<int> CurrentLevel;
}
