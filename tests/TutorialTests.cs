/*
 * Walks the tutorial through its steps by setting the App field each step waits on. Progress is
 * stored as user data keys T{n}S, along with enable_ keys that unlock features. The tutorial ends
 * by saving tutorial_complete to user.txt and removing its controller.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// チュートリアル
/// </summary>
public class TutorialTests : GameTest {

    /// <summary>
    /// 条件が揃うまで進まず、揃うと step n に進む
    /// </summary>
    private static void Step(int n, Action condition) {
        // Two idle frames show the step does not advance by itself, and one frame after the
        // condition is met the T{n}S key must exist.
        Scene.Frames(2);
        Assert.False(User.IsUserData("T" + n + "S"));
        condition();
        Scene.Frames(1);
        Assert.True(User.IsUserData("T" + n + "S"));
    }

    [Fact]
    public void StepsAdvanceOnTheirConditionsToCompletion() {
        App.stage = 4;
        // The scene loads under a culture that uses a comma as its decimal separator, and the
        // arrow still lands at -10.2.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Scene.Load();
        Scene.Frames(2);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal(new Vector3(0f, 0f, 5f), Find("tutorial_1").transform.position);
        Assert.Equal(new Vector3(305f, -758f, -10.2f), Find("tutorial_arrow").transform.position);

        Step(2, () => App.sceneName = "TapScene");
        Step(3, () => App.tapGage = 10);
        Step(4, () => App.sceneName = "HomeScene");
        Assert.True(User.IsUserData("enable_exp_touch"));
        Step(5, () => App.prod = 10);
        // Step 5 sets the enemy check counter to 1001. Step 6 comes between 110 and 125 frames
        // after an enemy appears and resets the counter to 0.
        Assert.Equal(1001, App.enemyAppearCheckCnt);
        App.isEnemyExist = true;
        Scene.Frames(110);
        Assert.False(User.IsUserData("T6S"));
        Scene.Frames(15);
        Assert.True(User.IsUserData("enable_enemy_touch"));
        Assert.Equal(0, App.enemyAppearCheckCnt);
        Step(7, () => App.isEnemyExist = false);
        // Step 7 turns on enable_sns_boost and removes enable_exp_touch.
        Assert.True(User.IsUserData("enable_sns_boost"));
        Assert.False(User.IsUserData("enable_exp_touch"));
        Step(8, () => App.socialSpreadTimer = 1);
        Step(9, () => App.sceneName = "TapScene");
        Step(10, () => App.tapGage = 11);
        Step(11, () => App.sceneName = "HomeScene");
        Step(12, () => App.prod = 15);
        // Step 13 needs only an enemy and arrives within 10 frames.
        App.isEnemyExist = true;
        Scene.Frames(10);
        Assert.True(User.IsUserData("T13S"));
        Step(14, () => App.isEnemyExist = false);
        Assert.True(User.IsUserData("enable_shop_boost"));
        Step(15, () => App.nowWindowObj = Find("WindowShop"));
        Step(16, () => App.boostTimer = 1);
        Step(17, () => App.sceneName = "TapScene");
        Step(18, () => App.tapGage = 30);
        Step(19, () => App.sceneName = "HomeScene");

        // Production of 20 after step 19 shows the last panel, saves tutorial_complete, stores
        // stage 4 in PlayerPrefs and destroys the controller, all within three frames.
        App.prod = 20;
        Scene.Frames(3);
        Assert.NotNull(Find("tutorial_19"));
        Assert.Contains("tutorial_complete", File.ReadAllText(Path.Combine(Application.persistentDataPath, "user.txt")));
        Assert.Equal(4, PlayerPrefs.GetInt("stage"));
        Assert.Null(Find("TutorialController"));
    }

    [Fact]
    public void WaitsForLoadingRestartsUnfinishedStepsAndIgnoresStoryMode() {
        // Saved progress is left alone while the loading animation runs. Once it ends, the
        // unfinished step key and enable_shop_boost are cleared and the tutorial restarts.
        User.SetData("T5S", 1);
        User.SetData("enable_shop_boost", 1);
        App.isLoadingAnim = true;
        Scene.Load();
        Scene.Frames(2);
        Assert.True(User.IsUserData("T5S"));
        Assert.Null(Find("tutorial_arrow"));

        App.isLoadingAnim = false;
        Scene.Frames(1);
        Assert.False(User.IsUserData("T5S"));
        Assert.False(User.IsUserData("enable_shop_boost"));
        // In StoryModeScene the first panel is hidden, and it returns once the scene is HomeScene
        // again.
        App.sceneName = "StoryModeScene";
        Scene.Frames(2);
        Assert.Null(Find("tutorial_1"));
        App.sceneName = "HomeScene";
        Scene.Frames(1);
        Assert.NotNull(Find("tutorial_1"));
    }
}
