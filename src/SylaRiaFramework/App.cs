/*
 * Holds the running game's state as static fields that the scripts, the example and the tests
 * share, plus Rep, a helper that fills numbered placeholders in a text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SylaRiaFramework {

    /// <summary>
    /// 実行中のゲームの状態
    /// </summary>
    public static class App {

        public static float resumeTimer;
        public static float oldResumeTimer;

        /// <summary>
        /// おもいで: ステージ1～10の値（0未満は未解放、1は背景2枚）
        /// </summary>
        public static int[] omoide = new int[10];
        public static int selectOmoideID = 1;
        public static bool isDestroyedBGChange;

        public static bool isFinish;
        public static int stage = 1;

        /// <summary>
        /// 敵ログ: 1行が1ボタン（番号, 被害テキスト, 被害額, 名前）
        /// </summary>
        public static string[,] enemyLog = new string[4, 4];
        public static bool isEnemyExist;

        public static bool isEffectAnim;
        public static float FOOTER_POSITION_Y;

        public static int[] dailywork = new int[9];
        public static int[] cntLookedStory = new int[10];
        /// <summary>
        /// The second array has nine entries, the same length as dailywork; the first is empty.
        /// </summary>
        public static bool[][] isAnnotation = { new bool[0], new bool[9] };
        public static bool isEventClickTrigger;
        public static int selectStoryID;

        /// <summary>
        /// サブストーリーごとの本文
        /// </summary>
        public static List<List<string>> storyTexts = new List<List<string>>();

        public static bool isExpClock;

        public static bool isLoadingAnim;
        public static decimal prod;
        public static string sceneName = "HomeScene";
        public static float tapGage;
        public static float boostTimer;
        public static float socialSpreadTimer;
        public static GameObject nowWindowObj;
        public static int enemyAppearCheckCnt;

        /// <summary>
        /// text の "%i%" を args[i] に置き換える
        /// </summary>
        public static string Rep(string text, params object[] args) {
            // Placeholders count from 0 and are replaced in order, so Rep("%0% of %1%", 3, 10)
            // gives "3 of 10"; an argument holding a later placeholder is replaced again, so
            // Rep("%0%", "%1%", "x") gives "x"; a placeholder without an argument stays, and a
            // null argument throws.
            for (int i = 0; i < args.Length; i++) {
                text = text.Replace("%" + i + "%", args[i].ToString());
            }
            return text;
        }
    }
}
