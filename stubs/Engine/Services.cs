// Stand-in for the game engine, namespace UnityEngine (services: Debug, Application, SystemInfo, PlayerPrefs, Resources, JsonUtility, Camera, attributes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class Debug
{
    static readonly object gate = new object();
    static void Write(string line) { lock (gate) Console.WriteLine(line); }
    public static void Log(object message) => Write(message?.ToString() ?? "Null");
    public static void LogWarning(object message) => Write("WARNING: " + message);
    public static void LogError(object message) => Write("ERROR: " + message);
    public static void LogException(Exception exception) => Write("ERROR: " + exception.ToString().Replace(Environment.NewLine, " | "));
}

public static class Application
{
    /// <summary>
    /// Fixed here; Unity reports the version and identifier set in the project's player settings.
    /// </summary>
    public static string version => "1.0";
    public static string identifier => "com.example.wordgame";
    /// <summary>
    /// Always true here, whereas Unity's isEditor is false in a built player.
    /// </summary>
    public static bool isEditor => true;
    public static bool isPlaying => true;
    public static string persistentDataPath
    {
        get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; }
    }
    /// <summary>
    /// Only logs; Unity closes the running player.
    /// </summary>
    public static void Quit() => Debug.Log("[application] quit");
}

public static class SystemInfo
{
    public static string deviceUniqueIdentifier => EngineHost.DeviceId;
}

/// <summary>Key-value settings kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
public static class PlayerPrefs
{
    static Dictionary<string, object> data;
    static string loadedFrom;

    static string FilePath => Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");

    static Dictionary<string, object> Data
    {
        get
        {
            if (data == null || loadedFrom != FilePath) Reload();
            return data;
        }
    }

    internal static void Reload()
    {
        loadedFrom = FilePath;
        data = new Dictionary<string, object>();
        if (!File.Exists(loadedFrom)) return;
        foreach (var p in JObject.Parse(File.ReadAllText(loadedFrom)).Properties())
            data[p.Name] = p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>()
                         : p.Value.Type == JTokenType.Float ? p.Value.Value<float>()
                         : p.Value.Value<string>();
    }

    /// <summary>
    /// Writes the file on every change; Unity keeps changes in memory until Save or a normal quit.
    /// </summary>
    static void Set(string key, object value) { Data[key] = value; Save(); }
    static T Get<T>(string key, T def) => Data.TryGetValue(key, out var v) && v is T t ? t : def;

    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value ?? "");
    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static bool HasKey(string key) => Data.ContainsKey(key);
    public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }

    public static void Save()
    {
        Directory.CreateDirectory(EngineHost.DataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
    }
}

/// <summary>Reads the data files shipped under the build folder's Resources/.</summary>
public static class Resources
{
    public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

    public static Object Load(string path, Type type)
    {
        // Sprites, audio clips and textures always come back as placeholders named by the path,
        // even if no such resource exists; Unity returns null for a missing resource.
        if (EngineSerializer.IsAsset(type))
            return EngineSerializer.Placeholder(type, path);
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
        var so = ScriptableObject.CreateInstance(type);
        JsonConvert.PopulateObject(File.ReadAllText(file), so, EngineSerializer.Settings);
        so.name = Path.GetFileName(path);
        return so;
    }
}

public static class JsonUtility
{
    public static string ToJson(object obj, bool prettyPrint = false) =>
        obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, EngineSerializer.Settings);
    public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
    public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, EngineSerializer.Settings);
}

/// <summary>Fields only (public), assets (Sprite, AudioClip, Texture) written as their names.</summary>
internal class EngineSerializer : DefaultContractResolver
{
    internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
    {
        ContractResolver = new EngineSerializer(),
        Converters = { new AssetConverter() },
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
    };

    internal static bool IsAsset(Type t) => typeof(Sprite).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t);
    internal static Object Placeholder(Type t, string name)
    {
        var o = (Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, true);
        o.name = name;
        return o;
    }

    protected override List<MemberInfo> GetSerializableMembers(Type objectType)
    {
        var list = new List<MemberInfo>();
        // Takes public fields only, so private fields marked for serialization, which Unity's
        // JsonUtility writes, are skipped here.
        for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly));
        return list;
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var p = base.CreateProperty(member, memberSerialization);
        p.Readable = p.Writable = true;
        return p;
    }

    class AssetConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => IsAsset(t);
        public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer s) =>
            reader.TokenType == JsonToken.String ? Placeholder(t, (string)reader.Value) : null;
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer s) => writer.WriteValue(((Object)value).name);
    }
}

/// <summary>One fixed camera: screen pixels (1080x1920, centre 540,960) map to world units of 100 pixels.</summary>
public class Camera : Behaviour
{
    static Camera mainCamera;

    public static Camera main
    {
        get
        {
            // Creates a camera on first use, so this never gives null; Unity returns the first
            // enabled camera tagged MainCamera, or null if there is none.
            if (mainCamera == null)
            {
                var g = new GameObject("Main Camera", false, false) { activeState = true };
                mainCamera = g.AddComponent<Camera>();
            }
            return mainCamera;
        }
    }

    internal static void HostReset() => mainCamera = null;

    public Vector3 ScreenToWorldPoint(Vector3 v) => new Vector3((v.x - 540f) / 100f, (v.y - 960f) / 100f, v.z);
    public Vector3 WorldToScreenPoint(Vector3 v) => new Vector3(v.x * 100f + 540f, v.y * 100f + 960f, v.z);
}

public sealed class HideInInspector : Attribute { }

public sealed class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip) { }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
