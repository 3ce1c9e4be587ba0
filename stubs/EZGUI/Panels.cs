// Stand-in for the EZ GUI panels, panel managers, scroll lists, sprite manager and UI manager:
// which panel is brought in, what a list holds, and the UI cameras.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    bool shown;

    // Reports every panel brought in (true) or dismissed (false), for the start program's screen.
    public static System.Action<UIPanel, bool> changed;

    public bool IsShown { get { return shown; } }
    public void BringIn() { Show(true); }
    public void Dismiss() { Show(false); }

    void Show(bool value)
    {
        if (shown == value) return;
        shown = value;
        changed?.Invoke(this, value);
    }
}

public class UIPanelManager : MonoBehaviour
{
    public string initialPanel;
    UIPanel current;

    void Start()
    {
        if (!string.IsNullOrEmpty(initialPanel)) BringIn(initialPanel);
    }

    // Brings in the child panel of that name and dismisses the one shown; an unknown name does nothing.
    public void BringIn(string panelName)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            UIPanel panel = transform.GetChild(i).GetComponent<UIPanel>();
            if (panel == null || panel.name != panelName) continue;
            if (current != null && current != panel) current.Dismiss();
            current = panel;
            panel.BringIn();
            return;
        }
        Debug.Log("UIPanelManager " + name + ": no panel " + panelName);
    }

    public void Dismiss()
    {
        if (current != null) current.Dismiss();
        current = null;
    }
}

public class UIScrollList : MonoBehaviour
{
    readonly List<IListItem> items = new List<IListItem>();

    public IList<IListItem> Items { get { return items; } }

    public void AddItem(UIListItem item) { Add(item); }
    public void AddItem(UIListItemContainer item) { Add(item); }
    public void AddItem(GameObject item) { Add(item.GetComponent<IListItem>()); }

    void Add(IListItem item)
    {
        item.List = this;
        item.gameObject.transform.parent = transform;
        items.Add(item);
    }

    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= items.Count) return;
        IListItem item = items[index];
        items.RemoveAt(index);
        item.List = null;
        if (destroy) Destroy(item.gameObject);
    }

    public void ClearList(bool destroy)
    {
        while (items.Count > 0) RemoveItem(0, destroy);
    }

    public void ScrollListTo(float pos) { }
}

public class SpriteManager : MonoBehaviour
{
    public int spriteCount;
    public void AddSprite(GameObject go) { spriteCount++; }
}

public class UICameraSettings
{
    public Camera camera;
}

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public UICameraSettings[] uiCameras;

    void Awake() { instance = this; }
}
