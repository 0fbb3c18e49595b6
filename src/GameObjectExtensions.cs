/*
 * Searches an object and its descendants, itself first and then each child's subtree in order, for
 * the first object with exactly the given name, or null; the Component overload starts from the
 * component's GameObject.
 */
using UnityEngine;

/// <summary>
/// 子孫を名前で探す
/// </summary>
public static class GameObjectExtensions {

    /// <summary>
    /// 自身と子孫のうち最初に名前が合うもの（無ければ null）
    /// </summary>
    public static GameObject FindDeep(this GameObject self, string name, bool includeInactive = false) {
        foreach (Transform t in self.GetComponentsInChildren<Transform>(includeInactive)) {
            if (t.gameObject.name == name) {
                return t.gameObject;
            }
        }
        return null;
    }

    public static GameObject FindDeep(this Component self, string name, bool includeInactive = false) {
        return self.gameObject.FindDeep(name, includeInactive);
    }
}
