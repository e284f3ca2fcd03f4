// Stand-in for NGUI, the UI toolkit: the widgets' state only, with no drawing, input or animation.
// A tween jumps straight to its end, and the host sets UIButton.current to the button pressed.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float panelAlpha = 1;
	public float alpha { get { return panelAlpha; } set { panelAlpha = System.Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : MonoBehaviour
{
	float sliderValue;
	public float value { get { return sliderValue; } set { sliderValue = System.Math.Clamp(value, 0f, 1f); } }
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
}

public class UISprite : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float delay;
	public void Play() { transform.localPosition = to; }
	public void PlayReverse() { transform.localPosition = from; }
}

public class TweenScale : MonoBehaviour
{
	public Vector3 to;
	public void Play() { transform.localScale = to; }
}

// Moves its object to target while enabled.
public class SpringPanel : MonoBehaviour
{
	public static SpringPanel instance;
	public Vector3 target;
	void Awake() { instance = this; }
	void Update() { transform.localPosition = target; }
}
