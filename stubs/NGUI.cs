// Stand-in for NGUI's widgets and tweens, which can't be had here: holds what the scripts set and
// draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UI2DSprite : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

// No animation: a tween jumps to its end
public class UITweener : MonoBehaviour
{
	public float tweenFactor;

	public void PlayForward()
	{
		tweenFactor = 1;
	}

	public void PlayReverse()
	{
		tweenFactor = 0;
	}
}

public class TweenAlpha : UITweener
{
}

public class TweenRotation : UITweener
{
}

public class TweenPosition : UITweener
{
}
