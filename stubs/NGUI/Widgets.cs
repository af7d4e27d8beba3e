// Stand-in for the NGUI user-interface kit's widgets (outside code, no registry serves it): sprites,
// labels and textures keep what they show; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;
}

public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name;
    }

    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
