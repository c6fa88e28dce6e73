// Stand-in for the 2D Toolkit UI plug-in (tk2d): texts, sprites, the UI camera and buttons.
// Nothing is drawn. A button (tk2dUIItem) sends its method name to its target object when tapped,
// and raises OnDown and OnRelease with its touch, which the start program passes in.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public Vector2 NativeResolution = new Vector2(960, 640);
    public Vector2 TargetResolution = new Vector2(960, 640);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public Color color = Color.white;
    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

public struct tk2dUITouch
{
    public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;
    public event Action OnDown, OnRelease;
    public bool IsPressed { get; private set; }
    public tk2dUITouch Touch { get; private set; }

    /// <summary>A finger is down on the button at this screen point, or has moved there.</summary>
    public void Press(Vector2 screenPosition)
    {
        Touch = new tk2dUITouch { position = screenPosition };
        if (IsPressed) return;
        IsPressed = true;
        if (OnDown != null) OnDown();
    }

    /// <summary>The finger lifts; on a button that was pressed, the click sends the method name.</summary>
    public void Release()
    {
        if (!IsPressed) return;
        IsPressed = false;
        if (OnRelease != null) OnRelease();
        if (sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
    }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public class tk2dUIManager : MonoBehaviour
{
    public static tk2dUIManager Instance;
    public Camera uiCamera;
    void Awake() { Instance = this; }
    public Camera GetUICameraForControl(GameObject control) { return uiCamera; }
}
