using UnityEngine;
using UnityEngine.UI;

// What the scene builders share: one helper a kind of object, no art.
public static class Build
{
    // An empty object, under a parent when one is given.
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    // An object named after the component that it carries.
    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // A blank placeholder sprite, named as the art that the scene would hold.
    public static Sprite Sprite(string name)
    {
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    // Placeholder sprites name_0, name_1...: a sprite array field that the scripts index.
    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] all = new Sprite[count];
        for (int i = 0; i < count; i++) all[i] = Sprite(name + "_" + i);
        return all;
    }

    // A UI object: an empty object with a RectTransform.
    public static GameObject UI(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    // A UI image (no sprite until the scripts set one).
    public static UnityEngine.UI.Image Image(string name, GameObject parent, bool active = true)
    {
        return UI(name, parent, active).AddComponent<UnityEngine.UI.Image>();
    }

    // A UI text.
    public static UnityEngine.UI.Text Text(string name, GameObject parent, string text = "")
    {
        UnityEngine.UI.Text t = UI(name, parent).AddComponent<UnityEngine.UI.Text>();
        t.text = text;
        return t;
    }

    // A UI button: an image that takes clicks.
    public static UnityEngine.UI.Button Button(string name, GameObject parent, bool active = true)
    {
        return Image(name, parent, active).gameObject.AddComponent<UnityEngine.UI.Button>();
    }

    // A UI toggle in a group, its checkmark image as its graphic.
    public static UnityEngine.UI.Toggle Toggle(string name, GameObject parent, UnityEngine.UI.ToggleGroup group)
    {
        UnityEngine.UI.Image background = Image(name, parent);
        UnityEngine.UI.Toggle t = background.gameObject.AddComponent<UnityEngine.UI.Toggle>();
        t.graphic = Image("Checkmark", background.gameObject);
        t.group = group;
        t.isOn = false;
        return t;
    }

    // A UI slider from 0 to max.
    public static UnityEngine.UI.Slider Slider(string name, GameObject parent, float max, bool active = true)
    {
        UnityEngine.UI.Slider s = UI(name, parent, active).AddComponent<UnityEngine.UI.Slider>();
        s.maxValue = max;
        return s;
    }

    // A prefab asset, out of the scene: registered with the host under path (it and its children are then out of the
    // scene, so nothing in it runs or is found); scripts Instantiate it or Resources.Load it.
    public static GameObject Prefab(GameObject go, string path)
    {
        EngineHost.RegisterPrefab(path, go);
        return go;
    }

    // A blank material, named as the art that it stands for.
    public static Material Material(string name, string shader = "Standard")
    {
        Material m = new Material(UnityEngine.Shader.Find(shader));
        m.name = name;
        return m;
    }

    // A visible object: a mesh renderer with blank materials (one unless more are asked for).
    public static MeshRenderer Mesh(string name, GameObject parent = null, bool active = true, int materials = 1)
    {
        MeshRenderer r = Obj(name, parent, active).AddComponent<MeshRenderer>();
        r.sharedMaterials = new Material[materials];
        for (int i = 0; i < materials; i++) r.sharedMaterials[i] = Material(name + "_" + i);
        return r;
    }

    // A blank sound.
    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
