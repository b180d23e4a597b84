// Stand-in for NGUI's UIButton, EventDelegate and UICamera's tap: a tap reaches an object only
// through an enabled BoxCollider, as OnPress(true), OnPress(false), then OnClick.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        return list != null && list.Count > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate item in list.ToArray())
            item.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget;

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public static class UICamera
{
    /// <summary>
    /// False when the object has no enabled BoxCollider to take the tap.
    /// </summary>
    public static bool Tap(GameObject target)
    {
        BoxCollider collider = target.GetComponent<BoxCollider>();
        if (collider == null || !collider.enabled)
            return false;
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
        return true;
    }
}
