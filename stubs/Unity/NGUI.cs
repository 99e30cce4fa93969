// Stand-in for NGUI, the UI kit and its renderer: widgets keep what they are set to, grids lay out
// their children, panels clip; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
    public Font trueTypeFont;
    public int fontSize = 16;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
}

/// <summary>An atlas knows each sprite's own size.</summary>
public class UIAtlas : MonoBehaviour
{
    public Dictionary<string, Vector2> spriteSizes = new Dictionary<string, Vector2>();
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;

    /// <summary>Back to the sprite's own size in its atlas.</summary>
    public void MakePixelPerfect()
    {
        if (atlas != null && spriteName != null && atlas.spriteSizes.TryGetValue(spriteName, out Vector2 size))
        {
            width = (int)size.x;
            height = (int)size.y;
        }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>
    /// Setting this does nothing in the stub, which has no Update, unlike NGUI's UIGrid, which
    /// repositions on its next Update when the flag is set. keepWithinPanel is likewise ignored
    /// here.
    /// </summary>
    public bool repositionNow;
    public bool keepWithinPanel;

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));
        return list;
    }

    /// <summary>Lays the active children out in one row or column, one cell apart.</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0f, 0f) : new Vector3(0f, -i * cellHeight, 0f);
        }
        repositionNow = false;
    }
}

public class UIPanel : MonoBehaviour
{
    public delegate void OnClippingMoved(UIPanel panel);

    public Vector2 clipOffset;
    public OnClippingMoved onClipMove;
    public float width = 600f;
    public float height = 400f;
    public int depth;

    public void Refresh() { }

    public Vector2 GetViewSize() { return new Vector2(width, height); }

    /// <summary>
    /// The offset that brings the bounds inside the clip area (centred on clipOffset); bounds
    /// larger than the area are brought to cover it.
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        return new Vector3(Constrain(min.x, max.x, clipOffset.x - width / 2f, clipOffset.x + width / 2f),
            Constrain(min.y, max.y, clipOffset.y - height / 2f, clipOffset.y + height / 2f), 0f);
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        bool larger = max - min > areaMax - areaMin;
        if (larger ? min > areaMin : min < areaMin) return areaMin - min;
        if (larger ? max < areaMax : max > areaMax) return areaMax - max;
        return 0f;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public delegate void OnDragNotification();

    public Movement movement;
    public Bounds bounds;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragStarted;
    public OnDragNotification onStoppedMoving;
    int dragFrame = -1;

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical; } }

    /// <summary>
    /// Empty here, whereas in NGUI it moves the content back to its starting position according to
    /// contentPivot.
    /// </summary>
    public void ResetPosition() { }

    /// <summary>A drag starts moving the view; with no momentum it stops a frame later.</summary>
    public void Drag()
    {
        if (dragFrame < 0 && onDragStarted != null) onDragStarted();
        dragFrame = Time.frameCount;
    }

    void Update()
    {
        if (dragFrame >= 0 && Time.frameCount > dragFrame + 1)
        {
            dragFrame = -1;
            if (onStoppedMoving != null) onStoppedMoving();
        }
    }
}

/// <summary>
/// Nothing is wrapped or repositioned and onInitializeItem is never called, unlike NGUI's
/// UIWrapContent.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
}

/// <summary>Springs its panel's local position to the target, shifting the clip offset by the opposite.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        float t = strength * Time.deltaTime;
        Vector3 before = transform.localPosition;
        Vector3 after = new Vector3(Mathf.Lerp(before.x, target.x, t), Mathf.Lerp(before.y, target.y, t), Mathf.Lerp(before.z, target.z, t));
        if (System.Math.Abs(after.x - target.x) < 0.01f && System.Math.Abs(after.y - target.y) < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
    }
}

public static class NGUITools
{
    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T found = go.GetComponent<T>();
        return found != null ? found : go.AddComponent<T>();
    }
}
