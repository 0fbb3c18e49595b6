/*
 * Base for the test classes: xunit makes a new instance for each test, so the constructor's resets
 * run before every one, and the fresh folder it sets makes User's Data reload from a folder with
 * no user.txt; Find searches the current scene and SpriteName reads an Image's sprite name, null
 * if none.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;
using Xunit;

// ゲームの状態は static なので一つずつ実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 各テストの前にシーンを空にし、保存先を新しくし、ゲームの状態を起動時に戻す
/// </summary>
public abstract class GameTest {

    protected GameTest() {
        PlayerLoop.Clear();
        Application.persistentDataPath = NewFolder();
        Screen.height = 1136;
        Server.APP_ROOT = string.Empty;
        Server.binds.Clear();
        App.stage = 1;
        App.omoide = new int[10];
        App.selectOmoideID = 1;
        App.isDestroyedBGChange = false;
        App.isFinish = false;
        App.enemyLog = new string[4, 4];
        App.isEnemyExist = false;
        App.isEffectAnim = false;
        App.dailywork = new int[9];
        App.cntLookedStory = new int[10];
        App.isAnnotation = new[] { new bool[0], new bool[9] };
        App.isEventClickTrigger = false;
        App.selectStoryID = 0;
        App.isExpClock = false;
        App.isLoadingAnim = false;
        App.prod = 0;
        App.sceneName = "HomeScene";
        App.tapGage = 0;
        App.boostTimer = 0;
        App.socialSpreadTimer = 0;
        App.nowWindowObj = null;
    }

    protected static string NewFolder() {
        // Creates a new, uniquely named folder under the system temp path, so no test reads
        // another's saved data.
        return Directory.CreateTempSubdirectory().FullName;
    }

    protected static GameObject Find(string name) {
        return GameObject.Find(name);
    }

    protected static string SpriteName(GameObject target) {
        Sprite sprite = target.GetComponent<Image>().sprite;
        return sprite == null ? null : sprite.name;
    }
}
