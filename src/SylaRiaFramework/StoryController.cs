/*
 * Keeps the story to play: Awake stores the component as the static instance, and StoryInit just
 * records the given id, with no range check.
 */
using UnityEngine;

namespace SylaRiaFramework {

    /// <summary>
    /// ストーリーモード
    /// </summary>
    public class StoryController : MonoBehaviour {

        public static StoryController instance;

        /// <summary>
        /// 再生するストーリー（1から）
        /// </summary>
        public int storyID;

        /// <summary>
        /// 初期化
        /// </summary>
        void Awake() {
            instance = this;
        }

        public void StoryInit(int id) {
            this.storyID = id;
        }
    }
}
