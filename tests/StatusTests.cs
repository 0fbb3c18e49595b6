/*
 * Checks the status screen icon rows and what their taps start. Icon n of RowDailyWork reads
 * App.dailywork[n-1], and icon n of RowStory and of RowSubStory both read App.cntLookedStory[n-1];
 * a zero value shows Image/None. A tap acts only when the tutorial is complete, the icon is
 * unlocked and App.isEventClickTrigger is clear. A daily work tap downloads a face image from
 * Server.APP_ROOT and then opens its window, and a substory tap opens a memoirs popup filled from
 * App.storyTexts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// ステータス画面のアイコンとタップ、おもいで（サブストーリー）ポップアップ
/// </summary>
public class StatusTests : GameTest {

    /// <summary>
    /// Returns icon n (Image1, Image2, and so on) inside the named row.
    /// </summary>
    private static GameObject Icon(string row, int n) {
        return Find(row).FindDeep("Image" + n);
    }

    [Fact]
    public void IconsFollowTheirValuesAndRedrawOnChange() {
        // A dailywork value of 3 at index 1 gives icon__Father1, named after the index rather than
        // the value. Index 0, left at 0, shows Image/None and cannot be tapped.
        App.dailywork[1] = 3;
        App.cntLookedStory[0] = 1;
        // A count of 2 at index 2 shows substory icon 3 as story_02, while index 1 at 0 leaves
        // icon 2 empty in both rows.
        App.cntLookedStory[2] = 2;
        Scene.Load();
        Scene.Frames(1);

        Assert.Equal("Image/None", SpriteName(Icon("RowDailyWork", 1)));
        Assert.False(Icon("RowDailyWork", 1).GetComponent<Button>().interactable);
        Assert.Equal("Image/evo_icon/icon__Father1", SpriteName(Icon("RowDailyWork", 2)));
        Assert.Equal("Image/story_icon/story_00", SpriteName(Icon("RowStory", 1)));
        Assert.Equal("Image/None", SpriteName(Icon("RowStory", 2)));
        Assert.Equal("Image/None", SpriteName(Icon("RowSubStory", 2)));
        Assert.Equal("Image/substory_icon/story_02", SpriteName(Icon("RowSubStory", 3)));

        // Changing the values after load redraws the icons on the next frame.
        App.dailywork[0] = 1;
        App.cntLookedStory[1] = 1;
        Scene.Frames(1);
        Assert.Equal("Image/evo_icon/icon__Father0", SpriteName(Icon("RowDailyWork", 1)));
        Assert.Equal("Image/story_icon/story_01", SpriteName(Icon("RowStory", 2)));
        Assert.Equal("Image/substory_icon/story_01", SpriteName(Icon("RowSubStory", 2)));
    }

    [Fact]
    public void DailyWorkTapDownloadsItsFaceAndStoryTapStartsTheStory() {
        // A local folder given as a file URI serves as APP_ROOT, with the face for icon 2 at
        // screenshot/face/icon__Father1.png.
        string server = NewFolder();
        Directory.CreateDirectory(server + "/screenshot/face");
        File.WriteAllBytes(server + "/screenshot/face/icon__Father1.png", new byte[] { 1, 2, 3 });
        Server.APP_ROOT = new Uri(server).AbsoluteUri;
        User.SetData("tutorial_complete", 1);
        App.dailywork[1] = 1;
        App.isAnnotation[1][1] = true;
        App.cntLookedStory[1] = 1;
        Scene.Load();
        Scene.Frames(1);

        // The tap copies those bytes to Img/src.png under persistentDataPath, clears the
        // annotation flag for that icon and opens dailywork_2.
        Scene.Tap(Icon("RowDailyWork", 2));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Application.persistentDataPath + "/Img/src.png"));
        Assert.False(App.isAnnotation[1][1]);
        Assert.NotNull(Find("dailywork_2"));

        // With the trigger clear, story icon 2 starts story 2, switches to StoryModeScene and
        // moves the camera to that scene's stored position.
        App.isEventClickTrigger = false;
        Scene.Tap(Icon("RowStory", 2));
        Assert.Equal(2, StoryController.instance.storyID);
        Assert.Equal("StoryModeScene", App.sceneName);
        Assert.Equal(CameraUtility.instance.scenePos["StoryModeScene"], Find("Main Camera").transform.position);
    }

    [Fact]
    public void TapsWaitForTheTutorialAnUnlockedIconTheLastTapAndADownload() {
        Server.APP_ROOT = new Uri(NewFolder()).AbsoluteUri;
        App.dailywork[0] = 1;
        App.cntLookedStory[0] = 1;
        Scene.Load();
        Scene.Frames(1);

        // Before tutorial_complete is set the tap does nothing. Afterwards icon 2, still at 0, is
        // ignored, and icon 1 finds no face in the empty folder, so no window opens.
        Scene.Tap(Icon("RowDailyWork", 1));
        Assert.False(App.isEventClickTrigger);
        User.SetData("tutorial_complete", 1);
        Scene.Tap(Icon("RowDailyWork", 2));
        Assert.False(App.isEventClickTrigger);
        Scene.Tap(Icon("RowDailyWork", 1));
        Assert.False(App.isEventClickTrigger);
        Assert.Null(Find("dailywork_1"));
        // With the trigger already set, a story tap is ignored and storyID stays 0.
        App.isEventClickTrigger = true;
        Scene.Tap(Icon("RowStory", 1));
        Assert.Equal(0, StoryController.instance.storyID);
    }

    [Fact]
    public void SubStoryTapOpensItsMemoirsAndCloseResetsTheSelection() {
        User.SetData("tutorial_complete", 1);
        App.cntLookedStory[2] = 1;
        // Substory icon 3 reads storyTexts[1], and each of its lines is followed by two newlines.
        App.storyTexts = new List<List<string>> {
            new List<string> { "a" },
            new List<string> { "b", "c" },
        };
        Scene.Load();
        Scene.Frames(1);

        Scene.Tap(Icon("RowSubStory", 3));
        Scene.Frames(1);
        GameObject popup = Find("SubStoryMemoirsPopup");
        string n = Environment.NewLine;
        Assert.Equal("b" + n + n + "c" + n + n, popup.FindDeep("Text").GetComponent<Text>().text);
        // Closing resets selectStoryID to 0 and removes the popup after one frame.
        popup.GetComponent<SubStoryMemoirsPopup>().OnClose();
        Scene.Frames(1);
        Assert.Equal(0, App.selectStoryID);
        Assert.Null(Find("SubStoryMemoirsPopup"));
    }

    [Fact]
    public void MemoirsPopupClosesItselfWhenNothingIsSelected() {
        Scene.Load();
        // Created with no story selected, the popup destroys itself within one frame.
        Util.CreateGameObject("Prefab/SubStoryMemoirsPopup", "SubStoryMemoirsPopup", null);
        Scene.Frames(1);
        Assert.Null(Find("SubStoryMemoirsPopup"));
    }
}
