// Stand-in for Unity: a scene of components, keys and the messages sent to components.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { None, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

public struct Vector3
{
    public float x, y, z;

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3 { x = a.x - b.x, y = a.y - b.y, z = a.z - b.z };
    public float sqrMagnitude => x * x + y * y + z * z;
}

public static class Input
{
    // Set by the start for each frame.
    internal static KeyCode teclaDoQuadro;

    public static bool GetKeyDown(KeyCode key) => key == teclaDoQuadro;
}

public class Object
{
    // Every live component, in the order it was added.
    internal static List<Component> cena = new List<Component>();

    public virtual string name { get; set; }
    public static T[] FindObjectsOfType<T>() => cena.OfType<T>().ToArray();
    /// <summary>
    /// This removes a game object's components at once, while Unity waits until the frame ends;
    /// given a component, it removes nothing, while Unity destroys that component.
    /// </summary>
    public static void Destroy(Object obj) => cena.RemoveAll(c => c.gameObject == obj);
}

public class GameObject : Object
{
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
    }

    public Component AddComponent(System.Type componentType)
    {
        Component componente = (Component)System.Activator.CreateInstance(componentType);
        componente.gameObject = this;
        cena.Add(componente);
        // Only Awake is sent, while Unity also sends OnEnable and later Start.
        componente.Enviar("Awake");
        return componente;
    }

    public T GetComponent<T>() where T : Component => cena.OfType<T>().FirstOrDefault(c => c.gameObject == this);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public override string name => gameObject.name;
    public T GetComponentInParent<T>() where T : Component => gameObject.GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    // Unity calls the private Awake and Update by name.
    internal void Enviar(string mensagem) => GetType().GetMethod(mensagem, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour : Component { }
