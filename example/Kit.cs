using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// What the Unity editor gives a scene: objects, components, UI pieces and assets, wired as the inspector would.
public static class Kit
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        return Add<Image>(name, parent, active);
    }

    // A button with its caption in a child Text; the click is a persistent (scene-wired) listener.
    public static Button Btn(string name, Transform parent, UnityAction onClick, string caption = null, bool active = true)
    {
        Image image = Img(name, parent, active);
        Button b = image.gameObject.AddComponent<Button>();
        if (onClick != null) b.onClick.AddPersistentListener(onClick);
        Label(name + "Text", b.transform, caption ?? name);
        return b;
    }

    // A tap area listening through an EventTrigger, as the game's joystick-style buttons do.
    public static EventTrigger Tap(string name, Transform parent, UnityAction onTap = null, bool active = true)
    {
        EventTrigger t = Img(name, parent, active).gameObject.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        if (onTap != null) entry.callback.AddPersistentListener(d => onTap());
        t.triggers.Add(entry);
        return t;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = true)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    public static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    // An item asset, as a ScriptableObject file in the project would hold it.
    public static T Item<T>(string itemName, itemsGrade grade, ItemUsingType use) where T : GeneralItem
    {
        T item = ScriptableObject.CreateInstance<T>();
        item.name = "";
        item.itemName = itemName;
        item.Grade = grade;
        item.usingType = use;
        item.inventoryItemSprite = new Sprite { name = itemName };
        return item;
    }
}
