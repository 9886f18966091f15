// Stand-in for BepInEx: the plugin attribute, the plugin's base with its settings and log, and key shortcuts.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using Microsoft.Extensions.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }

        /// <summary>
        /// The version is dropped here, while BepInEx keeps it on the attribute.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
        }
    }

    public class ManualLogSource(string nome)
    {
        public void LogInfo(object data) => Console.WriteLine("[Info   :" + nome + "] " + data);
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
            Logger = new ManualLogSource(info.Name);
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile(string caminho)
    {
        private readonly IConfiguration arquivo = new ConfigurationBuilder().AddIniFile(Path.GetFullPath(caminho), true).Build();

        /// <summary>
        /// This stub only reads settings from an INI file and ignores the description, while
        /// BepInEx also writes each setting to the .cfg file with its default and description.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // A missing setting keeps its default; a shortcut is written as its key's name.
            string texto = arquivo[section + ":" + key];
            object valor = texto == null ? defaultValue
                : typeof(T) == typeof(KeyboardShortcut) ? new KeyboardShortcut(Enum.Parse<KeyCode>(texto))
                : Convert.ChangeType(texto, typeof(T), CultureInfo.InvariantCulture);
            return new ConfigEntry<T> { Value = (T)valor };
        }
    }

    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    public struct KeyboardShortcut(KeyCode mainKey)
    {
        public bool IsDown() => Input.GetKeyDown(mainKey);
    }
}
