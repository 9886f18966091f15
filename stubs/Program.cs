// The start, in place of the game and BepInEx's loader. Arguments: plugin.dll world.txt key...
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        foreach (Type tipo in Assembly.LoadFrom(args[0]).GetTypes().Where(t => t.IsSubclassOf(typeof(BaseUnityPlugin))))
            new GameObject(tipo.Name).AddComponent(tipo);

        // One object a line: name x y z Component...
        foreach (string linha in File.ReadAllLines(args[1]))
        {
            string[] partes = linha.Split(' ');
            GameObject objeto = new GameObject(partes[0]);
            objeto.transform.position = new Vector3 { x = float.Parse(partes[1]), y = float.Parse(partes[2]), z = float.Parse(partes[3]) };

            foreach (string componente in partes.Skip(4))
                objeto.AddComponent(Type.GetType(componente));
        }

        // A frame a key: the key goes down, then every component gets Update.
        foreach (string tecla in args.Skip(2))
        {
            Input.teclaDoQuadro = Enum.Parse<KeyCode>(tecla);

            foreach (Component componente in UnityEngine.Object.FindObjectsOfType<Component>())
                componente.Enviar("Update");
        }

        Console.WriteLine("Left: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<ItemDrop>().Select(d => d.name)));
    }
}
