// Stand-in for the NGUI user-interface library: the widgets, tweens and helpers the game calls.
// Nothing is drawn; each component holds its values (a sprite is just its name), and AddChild
// instantiates a prefab under a parent as NGUI does.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = string.Empty;
    public void MakePixelPerfect() { }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public State state;
    public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public string normalSprite = string.Empty;

    public bool isEnabled
    {
        get { return enabled; }
        set
        {
            enabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }
}

public class UISlider : MonoBehaviour
{
    public float value = 1f;
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = string.Empty;
    public int framesPerSecond = 30;
    public bool loop = true;
    public bool isPlaying { get; private set; } = true;
    public void Play() { isPlaying = true; }
    public void Pause() { isPlaying = false; }
    public void ResetToBeginning() { }
}

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
}

public class TweenScale : UITweener { }

public class TweenAlpha : UITweener { }

public class TweenRotation : UITweener { }

public class UITable : MonoBehaviour
{
    public void Reposition() { }
}

/// <summary>Carries the project's own range fields for the level map.</summary>
public class UIScrollView : MonoBehaviour
{
    public float positionRangXFrom, positionRangXTo;
    public bool isXSetRange;
    public void ResetPosition() { }
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the first active UICamera in the scene.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = (UICamera)Object.FindObjectOfType(typeof(UICamera));
            return ui == null ? null : ui.camera;
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static void Destroy(Object obj) { Object.Destroy(obj); }
}
