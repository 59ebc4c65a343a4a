/*
 * Keeps one small serializable profile in up to three binary copies and restores it at startup.
 * LoadTest must run first: it sets the three file paths in static fields, then reads copy 1, copy
 * 3 and copy 2 in that order. Each successful read replaces the shared TestProfile, so the last
 * readable copy wins. Save serializes TestProfile once into memory and writes the same bytes to
 * every path that is set. Failures are caught and reported as analytics events instead of being
 * thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Object = UnityEngine.Object;

public static class TestController
{
    [Serializable]
    public class TestSerializeClass
    {
        public int Version = 2;
        public string Name = "Priderel";
    }

    /// <summary>
    /// Accepts only TestSerializeClass and ignores the assembly name. Any other type name throws
    /// SerializationException, which the LoadPath methods catch, so TestProfile stays unchanged.
    /// </summary>
    private sealed class ProfileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(TestSerializeClass).FullName)
                return typeof(TestSerializeClass);

            throw new SerializationException("Unexpected type in profile: " + typeName);
        }
    }

    /// <summary>
    /// Shared state that Deserialize replaces and Save writes out; it keeps its field defaults
    /// until a file is read successfully.
    /// </summary>
    private static TestSerializeClass TestProfile = new TestSerializeClass();

    private static string FileName = "/EnProfile";
    private static string Path1;
    private static string Path2;
    private static string Path3;

    /// <summary>
    /// Used only for writing; reading builds a fresh formatter with ProfileBinder.
    /// </summary>
    private static readonly BinaryFormatter Bf = new BinaryFormatter();
    
    public static void LoadTest()
    {
        // The third path is stored once under this key, so later runs keep using the first stored
        // location even if persistentDataPath changes.
        if(!PlayerPrefs.HasKey("teep"))
            PlayerPrefs.SetString("teep", Application.persistentDataPath + FileName + "3.dat");

        Path1 = Application.persistentDataPath + FileName + "1.dat";
        Path3 = PlayerPrefs.GetString("teep");
        
        // Order matters: copy 2, if readable, overrides copy 3, which overrides copy 1.
        LoadPath1();
        LoadPath3();

        var pathInternal = GetInternalPath();

        // Path2 stays null when no internal path is found, and Save then skips that copy.
        if (!string.IsNullOrEmpty(pathInternal))
        {
            Path2 = pathInternal + FileName + "2.dat";
            LoadPath2();
        }
        else
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) load path 2: path is null");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:load:m2:v{Application.version}:pathNull");
        }
    }

    /// <summary>
    /// Requires LoadTest first: if Path1 is still null, File.Create throws ArgumentNullException,
    /// which is caught and reported before any file is written.
    /// </summary>
    public static void Save()
    {
        try
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Bf.Serialize(memoryStream, TestProfile);
                // With an empty buffer nothing is created, so existing copies are not truncated.
                if (memoryStream.Length != 0)
                {
                    // File.Create creates or truncates the file before the whole buffer is copied
                    // in. An exception on one copy skips the copies after it.
                    using (var file1= File.Create(Path1))
                        memoryStream.WriteTo(file1);
                    
                    if (!string.IsNullOrEmpty(Path2))
                    {
                        using (var file2= File.Create(Path2))
                            memoryStream.WriteTo(file2);
                    }
                    
                    using (var file3= File.Create(Path3))
                        memoryStream.WriteTo(file3);
                }
                else
                {
                    GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) Save: (memoryStream.Length == zero)");
                    GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:save:v{Application.version}:zeroLength");
                }
            }
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) Save: {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:save:v{Application.version}:saveErr");
        }
    }
    
    private static void LoadPath1()
    {
        try
        {
            Deserialize(Path1);
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) Load(one): {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:load:m1:v{Application.version}:deserialize");
        }
    }
    
    private static void LoadPath2()
    {
        try
        {
            Deserialize(Path2);
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) Load(two): {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:load:m2:v{Application.version}:deserialize");
        }
    }
    
    private static void LoadPath3()
    {
        try
        {
            Deserialize(Path3);
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) Load(three): {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:load:m3:v{Application.version}:deserialize");
        }
    }

    /// <summary>
    /// A missing file is not an error: nothing is read and TestProfile keeps its current value.
    /// </summary>
    private static void Deserialize(string path)
    {
        if (File.Exists(path))
        {
            using (var file = File.Open(path, FileMode.Open))
            {
                var bf = new BinaryFormatter();
                bf.Binder = new ProfileBinder();
                TestProfile = (TestSerializeClass)bf.Deserialize(file);
            }
        }
    }
    
    /// <summary>
    /// In the editor or when not playing, this returns persistentDataPath. On device it tries the
    /// external app directory, then the internal data directory. It returns the first one that
    /// exists or can be created and is writable, or null.
    /// </summary>
    private static string GetInternalPath()
    {
        if (!Application.isEditor && Application.isPlaying)
        {
            string path = null;

            if (string.IsNullOrEmpty(path))
            {
                path = GetPersistentDataPath("storage", "emulated", "0", "Android", "data", Application.identifier, "files");
            }

            if (string.IsNullOrEmpty(path))
            {
                path = GetPersistentDataPath("data", "data", Application.identifier, "files");
            }

            return path;
        }

        return Application.persistentDataPath; // Play in editor :D
    }
    
    private static string GetPersistentDataPath(params string[] components)
    {   
        try
        {
            // For example, ("data", "data", id, "files") becomes /data/data/id/files with a '/'
            // separator.
            var path = Path.DirectorySeparatorChar + string.Join("" + Path.DirectorySeparatorChar, components);

            // Check if parent path exists (/storage/emulated/0)
            if (!Directory.GetParent(path).Exists)
            {
                return null;
            }

            // Check if path exists 'or' can be created
            if (!Directory.Exists(path))
            {
                // Only the last component is ever created, because the parent check above returns
                // null when the directory just above it is missing.
                Directory.CreateDirectory(path);
            }

            // Check if path is writable
            if (!IsDirectoryWritable(path))
            {
                return null;
            }

            return path;
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) GetPersistentDataPath: {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:getPers:v{Application.version}");
            
            return null;
        }
    }

    private static bool IsDirectoryWritable(string path)
    {
        try
        {
            if (!Directory.Exists(path))
            {
                return false;
            }

            // The probe file is created and deleted at once. Any failure in creating or deleting
            // it counts as not writable.
            string fileName = System.IO.Path.Combine(path, System.IO.Path.GetRandomFileName());

            using (FileStream f = File.Create(fileName, 1))
            {
            }

            File.Delete(fileName);

            return true;
        }
        catch (Exception e)
        {
            GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Warning, $"{Application.version} | DEV_REP (DEBUG) IsDirectoryWritable: {e.Message}");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"persTest:isDirWr:v{Application.version}");
            
            return false;
        }
    }
}
