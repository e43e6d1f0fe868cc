// Stand-in for CameraFade (outside screen-fade script): keeps the overlay colour and fades it toward
// the asked colour over time on each Update; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	// The colour the overlay shows now (clear until set).
	public Color currentScreenOverlayColor = new Color(0f, 0f, 0f, 0f);
	Color fadeFrom, fadeTo;
	float fadeTime, fadePassed;
	bool fading;

	public void SetScreenOverlayColor(Color color)
	{
		currentScreenOverlayColor = color;
		fading = false;
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		if (fadeDuration <= 0f)
		{
			SetScreenOverlayColor(newScreenOverlayColor);
			return;
		}
		fadeFrom = currentScreenOverlayColor;
		fadeTo = newScreenOverlayColor;
		fadeTime = fadeDuration;
		fadePassed = 0f;
		fading = true;
	}

	void Update()
	{
		if (!fading) return;
		fadePassed += Time.deltaTime;
		if (fadePassed + 1e-5f >= fadeTime)
		{
			SetScreenOverlayColor(fadeTo);
			return;
		}
		currentScreenOverlayColor = Color.Lerp(fadeFrom, fadeTo, fadePassed / fadeTime);
	}
}
