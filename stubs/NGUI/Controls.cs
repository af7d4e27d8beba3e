// Stand-in for NGUI's input side (outside code, no registry serves it): UICamera's selected object,
// image buttons, button messages, grids and the helpers that add children and widgets.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The object the last click went to.</summary>
    public static GameObject selectedObject;
}

/// <summary>A button whose sprite follows its state; a disabled one takes no clicks.</summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string pressedSprite;
    public string disableSprite;
    [SerializeField] bool buttonEnabled = true;
    [SerializeField] bool showingDisable;

    public bool isEnabled
    {
        get { return buttonEnabled; }
        set { buttonEnabled = value; ShowImage(!value); }
    }

    /// <summary>Shows the disabled image (or the normal one) without changing whether it takes clicks.</summary>
    public bool IsShowingDisableImg
    {
        get { return showingDisable; }
        set { showingDisable = value; ShowImage(value); }
    }

    void ShowImage(bool disabled)
    {
        if (target != null) target.spriteName = disabled ? disableSprite : normalSprite;
    }
}

/// <summary>On a click, sends functionName (with the clicked object) to target, or to itself.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Lays its children out in order, one cell apart.</summary>
public class UIGrid : MonoBehaviour
{
    public bool vertical;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            float z = child.localPosition.z;
            child.localPosition = vertical ? new Vector3(0, -cellHeight * i, z) : new Vector3(cellWidth * i, 0, z);
            i++;
        }
    }
}

public static class NGUITools
{
    /// <summary>A copy of the prefab under parent, at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    /// <summary>A new child object of go holding a widget of that kind.</summary>
    public static T AddWidget<T>(GameObject go) where T : UIWidget, new()
    {
        GameObject child = new GameObject(typeof(T).Name);
        child.layer = go.layer;
        child.transform.parent = go.transform;
        return child.AddComponent<T>();
    }
}
