// Stand-in for the EZ GUI controls and sprites (Above and Beyond Software's UI kit for Unity):
// buttons, state toggles, texts and animated sprites as plain state. A tap on an enabled control
// calls the one delegate set on it; an animation ends after a set time.
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
    string name { get; set; }
    GameObject gameObject { get; }
    bool controlIsEnabled { get; set; }
    void SetValueChangedDelegate(EZValueChangedDelegate del);
}

// What a UIScrollList holds.
public interface IListItem
{
    GameObject gameObject { get; }
    UIScrollList List { get; set; }
}

public class SpriteBase : MonoBehaviour
{
    bool hidden;
    public float width;
    public SpriteManager manager;
    public bool Managed;

    public void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
}

public class SimpleSprite : SpriteBase { }

public class PackedSprite : SpriteBase
{
    public float animationLength = 0.5f;
    public string[] animations = new string[0];
    string current;
    float end;
    bool paused;

    public int CurAnimIndex { get { return System.Array.IndexOf(animations, current); } }

    public void PlayAnim(string name)
    {
        if (System.Array.IndexOf(animations, name) < 0) animations = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(animations, name));
        current = name;
        paused = false;
        end = Time.time + animationLength;
    }

    public void PlayAnim(int index) { PlayAnim(index >= 0 && index < animations.Length ? animations[index] : index.ToString()); }
    public void PauseAnim() { paused = true; }
    public void StopAnim() { current = null; paused = false; }
    public bool IsAnimating() { return current != null && !paused && Time.time < end; }
}

public class ControlBase : SpriteBase, IUIObject
{
    EZValueChangedDelegate changed;
    public bool controlIsEnabled { get; set; } = true;

    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }

    // A tap of the player; false when the control is disabled.
    public virtual bool Tap()
    {
        if (!controlIsEnabled) return false;
        changed?.Invoke(this);
        return true;
    }
}

public class UIButton : ControlBase { }

public class UIStateToggleBtn : ControlBase
{
    int state;
    public int StateNum { get { return state; } }
    public void SetState(int s) { state = s; }
}

// A button that brings in a panel of its manager by itself, as set in the Inspector.
public class UIBtnChangePanel : UIButton
{
    public UIPanelManager panelManager;
    public string panel;

    public override bool Tap()
    {
        if (controlIsEnabled && panelManager != null && !string.IsNullOrEmpty(panel)) panelManager.BringIn(panel);
        return base.Tap();
    }
}

public class UIListItem : UIButton, IListItem
{
    public UIScrollList List { get; set; }
    public Vector2 size;
    public void Setup(float w, float h) { size = new Vector2(w, h); }
}

public class UIListItemContainer : MonoBehaviour, IListItem
{
    public UIScrollList List { get; set; }
}

public class SpriteText : MonoBehaviour
{
    string text = "";
    public float maxWidth = 20, characterSize = 20, characterSpacing = 1;

    public string Text { get { return text; } set { text = value ?? ""; } }
    public float GetWidth(string s) { return s.Length * (characterSize + characterSpacing); }
}
