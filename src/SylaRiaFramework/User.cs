/*
 * Keeps integer user values by key in memory and in user.txt under Application.persistentDataPath,
 * one key=value line each; every member goes through Data, which reads the file on first use and
 * again whenever that folder changes, and Save rewrites the whole file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SylaRiaFramework {

    /// <summary>
    /// ユーザーデータ（persistentDataPath のファイルに保存）
    /// </summary>
    public static class User {

        private static Dictionary<string, int> data;
        private static string file;

        /// <summary>
        /// 初回（保存先が変わったとき）にファイルから読み込む
        /// </summary>
        private static Dictionary<string, int> Data {
            get {
                string path = Path.Combine(Application.persistentDataPath, "user.txt");
                if (file != path) {
                    file = path;
                    data = new Dictionary<string, int>();
                    if (File.Exists(path)) {
                        foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split('='))) {
                            // A repeated key keeps its last line; a line without '=' or with a
                            // non-integer value throws while loading.
                            data[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return data;
            }
        }

        public static bool IsUserData(string key) {
            return Data.ContainsKey(key);
        }

        public static void SetData(string key, int value) {
            Data[key] = value;
        }

        public static void DeleteData(string key) {
            Data.Remove(key);
        }

        public static void Save() {
            File.WriteAllLines(file, Data.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
