/*
 * Moves the camera between scenes: Awake publishes the component as the static instance, and
 * SceneTrans sets App.sceneName before looking up the position, so a name missing from scenePos
 * still changes App.sceneName and then throws.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SylaRiaFramework {

    /// <summary>
    /// シーンごとのカメラ位置
    /// </summary>
    public class CameraUtility : MonoBehaviour {

        public static CameraUtility instance;

        public Dictionary<string, Vector3> scenePos = new Dictionary<string, Vector3>();

        /// <summary>
        /// 初期化
        /// </summary>
        void Awake() {
            instance = this;
        }

        /// <summary>
        /// シーン切り替え
        /// </summary>
        public void SceneTrans(string sceneName) {
            App.sceneName = sceneName;
            this.transform.position = this.scenePos[sceneName];
        }
    }
}
