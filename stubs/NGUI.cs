// Stand-in for NGUI, the third-party UI kit: the widgets the popups fill, holding what they are given.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color32 color = new Color32(255, 255, 255, 255);
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
    public float value;
    public void Set(float value, bool notify = true) { this.value = value; }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
