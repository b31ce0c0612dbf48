// Stand-in for 2D Toolkit's UI parts that the scripts and the scene use: tk2dButton (the older
// button), tk2dUIItem (the scene's normal button), tk2dUILayout / tk2dUILayoutItem /
// tk2dUILayoutContainer, tk2dUIScrollableArea and the demo base tk2dUIBaseDemoController.
// There is no touch input here: the host presses a button with SimulateClick(), which sends the
// button's message to its target the way the toolkit does on a tap.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Old-style button: on a click it sends messageName to targetObject with itself as argument.</summary>
public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    /// <summary>
    /// Host hook: a tap on the button. A disabled button, or one whose object is inactive, does
    /// nothing. The handler may take the tk2dButton sender (ObjectivesController.OnClaim) or
    /// nothing. Returns whether the click was delivered.
    /// </summary>
    public bool SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy || targetObject == null || string.IsNullOrEmpty(messageName))
            return false;
        targetObject.SendMessage(messageName, this);
        return true;
    }
}

/// <summary>The scene's normal button: on a click it sends SendMessageOnClickMethodName to sendMessageTarget.</summary>
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    /// <summary>
    /// Host hook: a tap on the item; sends the click message with no argument. A disabled item,
    /// or one whose object is inactive, does nothing. Returns whether the click was delivered.
    /// </summary>
    public bool SimulateClick()
    {
        if (!enabled || !gameObject.activeInHierarchy || sendMessageTarget == null
            || string.IsNullOrEmpty(SendMessageOnClickMethodName))
            return false;
        sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
        return true;
    }
}

/// <summary>One entry of a layout container: the child layout and how it is sized.</summary>
[System.Serializable]
public class tk2dUILayoutItem
{
    public tk2dUILayout layout;
    public bool fixedSize;

    public static tk2dUILayoutItem FixedSizeLayoutItem()
    {
        return new tk2dUILayoutItem { fixedSize = true };
    }
}

/// <summary>A laid-out block of UI (a row prefab, for instance) and the items laid out in it.</summary>
public class tk2dUILayout : MonoBehaviour
{
    public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

    public int ItemCount { get { return layoutItems.Count; } }
}

/// <summary>A layout that holds other layouts as its children, in order.</summary>
public class tk2dUILayoutContainer : tk2dUILayout
{
    /// <summary>Puts layout under this container's object at position index of the list.</summary>
    public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
    {
        if (index < 0 || index > layoutItems.Count)
            throw new System.ArgumentOutOfRangeException("index");
        item.layout = layout;
        layoutItems.Insert(index, item);
        layout.transform.parent = transform;
    }
}

/// <summary>A scrolling panel whose content is a layout container.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
    public tk2dUILayoutContainer contentLayoutContainer;

    /// <summary>The content container; made as a child object "Content" when the scene gave none.</summary>
    public tk2dUILayoutContainer ContentLayoutContainer
    {
        get
        {
            if (contentLayoutContainer == null)
            {
                GameObject content = new GameObject("Content");
                content.transform.parent = transform;
                contentLayoutContainer = content.AddComponent<tk2dUILayoutContainer>();
            }
            return contentLayoutContainer;
        }
        set { contentLayoutContainer = value; }
    }
}

/// <summary>Base of the toolkit's UI demo screens (ObjectivesController derives from it).</summary>
public class tk2dUIBaseDemoController : MonoBehaviour
{
    protected void DoSetActive(Transform t, bool state)
    {
        t.gameObject.SetActive(state);
    }
}
