/*
 * Holds the texture byte counter and builds objects from prefabs: CreateGameObject loads the
 * prefab through Resources, instantiates it under the given parent and renames the copy, and
 * CreateSimplePop does this with the SimplePop prefab at the scene root, naming it by the key.
 */
using UnityEngine;

namespace SylaRiaFramework {

    public static class Util {

        /// <summary>
        /// メモリ上のテクスチャのバイト数
        /// </summary>
        public static long texAmountSize;

        /// <summary>
        /// プレハブから生成して parent の下に置く（null ならシーン直下）
        /// </summary>
        public static GameObject CreateGameObject(string prefabPath, string name, Transform parent) {
            GameObject obj = Object.Instantiate(Resources.Load<GameObject>(prefabPath), parent);
            obj.name = name;
            return obj;
        }

        /// <summary>
        /// シンプルポップアップを開く
        /// </summary>
        public static GameObject CreateSimplePop(string key) {
            return CreateGameObject("Prefab/SimplePop", key, null);
        }
    }
}
