// Stand-in for the NGUI interface kit: widgets, panel size, dragging, tweens and NGUITools. Not the
// kit: nothing is drawn; widgets only hold their colour, texture and fill, and tweens move values.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UITexture : UIWidget {
    public Texture mainTexture;
    public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget { }

/// <summary>Plays its sprite frames while enabled (nothing is drawn here).</summary>
public class UI2DSpriteAnimation : MonoBehaviour { }

public class UIPanel : MonoBehaviour {
    public float width { get { return Screen.width; } }
    public float height { get { return Screen.height; } }
}

/// <summary>Moves its object by the drag's delta while enabled.</summary>
public class UIDragObject : MonoBehaviour {
    void OnDrag(Vector3 delta) {
        if (enabled) transform.localPosition += delta;
    }
}

/// <summary>
/// Animates from → to over duration seconds after delay, then turns itself off. PlayForward runs
/// towards to, PlayReverse back towards from.
/// </summary>
public abstract class UITweener : MonoBehaviour {
    public float duration = 1f;
    public float delay;
    float factor, waited;
    int direction = 1;

    void Update() {
        if (waited < delay) {
            waited += Time.deltaTime;
            return;
        }
        factor = duration > 0 ? Mathf.Clamp01(factor + direction * Time.deltaTime / duration) : (direction > 0 ? 1 : 0);
        Sample(factor);
        if (factor == (direction > 0 ? 1f : 0f)) {
            waited = 0;
            enabled = false;
        }
    }

    public void ResetToBeginning() {
        factor = direction > 0 ? 0 : 1;
        waited = 0;
        Sample(factor);
    }
    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }
    void Play(int towards) {
        direction = towards;
        enabled = true;
    }

    protected abstract void Sample(float t);
}

public class TweenPosition : UITweener {
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = from + (to - from) * t; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}

public class TweenRotation : UITweener {
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localEulerAngles = from + (to - from) * t; }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenAlpha : UITweener {
    public float from = 1f, to = 1f;
    protected override void Sample(float t) {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * t;
    }
}

public static class NGUITools {
    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        var child = (GameObject)Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>Sends the message to every active object.</summary>
    public static void Broadcast(string funcName) {
        foreach (GameObject go in Engine.objects.ToArray()) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
    }
}
