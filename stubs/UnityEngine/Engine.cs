// Stand-in for the Unity engine: its static services (time, log, random, math, screen, saved
// preferences, paths, downloads and the asset database), with only the members that the scripts,
// the framework, the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine {

    public static class Time {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }

        public static float realtimeSinceStartup {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public static class Debug {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            System.Console.WriteLine(message);
        }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) {
            return Math.Clamp(value, min, max);
        }

        public static float Pow(float f, float p) {
            return MathF.Pow(f, p);
        }
    }

    public static class Screen {
        /// <summary>
        /// Unity's Screen.height is read-only, taken from the display; here it is a settable field.
        /// </summary>
        public static int height = 1136;
    }

    /// <summary>
    /// 端末に残す設定（ここではメモリ上）
    /// </summary>
    public static class PlayerPrefs {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static int GetInt(string key) {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Empty here; Unity writes the values to disk.
        /// </summary>
        public static void Save() {
        }
    }

    public static class Application {
        private static string path = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

        /// <summary>
        /// 書き込み先フォルダ（使うときに作る）
        /// </summary>
        public static string persistentDataPath {
            get {
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
    }

    /// <summary>
    /// その場で済ませるダウンロード（http(s) と file://）
    /// </summary>
    public class WWW : IDisposable {
        private static readonly HttpClient client = new HttpClient();

        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url) {
            try {
                Uri uri = new Uri(url);
                // Finishes the download inside the constructor; Unity's WWW completes over later
                // frames.
                this.bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
            } catch (Exception e) {
                this.error = e.Message;
            }
        }

        public void Dispose() {
        }
    }

    /// <summary>
    /// アセットデータベース
    /// </summary>
    public static class Resources {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// アセットを登録する（GameObject はシーンから外れてプレハブになる）
        /// </summary>
        public static void Add(string path, Object asset) {
            GameObject prefab = asset as GameObject;
            if (prefab != null) {
                PlayerLoop.Remove(prefab);
            }
            assets[path] = asset;
        }

        /// <summary>
        /// 無い Sprite はパスを名前にした空の代用品
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            Object asset;
            if (assets.TryGetValue(path, out asset)) {
                return asset as T;
            }
            if (typeof(T) == typeof(Sprite)) {
                // Unity returns null for a missing asset; here a missing Sprite is an empty one
                // named by its path.
                return new Sprite { name = path } as T;
            }
            return null;
        }
    }
}
