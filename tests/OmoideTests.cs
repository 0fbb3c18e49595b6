/*
 * Drives the memory album scene through the test harness: each test seeds App fields, loads the
 * scene, steps frames and taps, then reads sprite names and flags back. Row n reads
 * App.omoide[n-1]. The background toggle only holds while the memory slot it reads is 1. The
 * background image combines the stage or the selected row with the toggle flag.
 */
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// おもいでアルバム、切り替えボタン、背景
/// </summary>
public class OmoideTests : GameTest {

    [Fact]
    public void AlbumShowsUnlockedRowsRedrawsOnChangeAndSelectsOnTap() {
        // A value of -1 locks row 2, while row 10 keeps its default value and still shows its
        // icon.
        App.omoide[1] = -1;
        Scene.Load();
        Scene.Frames(1);
        GameObject row1 = Find("RowOmoide").FindDeep("Row1");
        GameObject row2 = Find("RowOmoide").FindDeep("Row2");

        Assert.Equal("Image/event_icon/event_icon1", SpriteName(row1));
        Assert.True(row1.GetComponent<Button>().enabled);
        Assert.Null(SpriteName(row2));
        Assert.False(row2.GetComponent<Button>().enabled);
        Assert.Equal("Image/event_icon/event_icon10", SpriteName(Find("RowOmoide").FindDeep("Row10")));

        // Raising the slot to 0 unlocks the row on the next frame without a reload, and a tap then
        // selects ID 2, one more than the slot index.
        App.omoide[1] = 0;
        Scene.Frames(1);
        Assert.Equal("Image/event_icon/event_icon2", SpriteName(row2));
        Scene.Tap(row2);
        Assert.Equal(2, App.selectOmoideID);
    }

    [Fact]
    public void ToggleFlipsTheBackgroundChangeOnAMemoryWithValueOne() {
        // Slot value 1 makes the button live: each tap flips isDestroyedBGChange, and the button
        // sprite swaps after one frame.
        App.omoide[0] = 1;
        Scene.Load();
        Scene.Frames(1);
        GameObject button = Find("OmoideButton");
        Assert.Equal("Image/UI/bt_fucking", SpriteName(button));

        Scene.Tap(button);
        Scene.Frames(1);
        Assert.True(App.isDestroyedBGChange);
        Assert.Equal("Image/UI/bt_fuck", SpriteName(button));
        Scene.Tap(button);
        Scene.Frames(1);
        Assert.False(App.isDestroyedBGChange);
        Assert.Equal("Image/UI/bt_fucking", SpriteName(button));
    }

    [Fact]
    public void ToggleIgnoresTapsAtZeroOrBelowAndZeroResetsIt() {
        Scene.Load();
        Scene.Frames(1);
        Scene.Tap(Find("OmoideButton"));
        Assert.False(App.isDestroyedBGChange);

        // With the slot at 0, a flag forced on is turned off again within one frame, and the
        // button shows the sprite the live toggle uses while the flag is on.
        App.isDestroyedBGChange = true;
        Scene.Frames(1);
        Assert.False(App.isDestroyedBGChange);
        Assert.Equal("Image/UI/bt_fuck", SpriteName(Find("OmoideButton")));
    }

    [Fact]
    public void BackgroundStartsOnTheStageAndFollowsToggleAndSelection() {
        // With stage 3 and slot 2 at 1, a flag set by hand is kept. The image name is the
        // two-digit stage plus 0 or 1 for the flag, so 03 with the flag off gives
        // event_image_03_0.
        App.stage = 3;
        App.omoide[2] = 1;
        Scene.Load();
        Scene.Frames(1);
        GameObject background = Find("OmoideBG");
        Assert.Equal("Image/event_image/event_image_03_0", SpriteName(background));

        App.isDestroyedBGChange = true;
        Scene.Frames(1);
        Assert.Equal("Image/event_image/event_image_03_1", SpriteName(background));
        App.isDestroyedBGChange = false;
        Scene.Frames(1);
        Assert.Equal("Image/event_image/event_image_03_0", SpriteName(background));
        // Tapping row 1 switches the background to memory 01, with the flag still off.
        Scene.Tap(Find("RowOmoide").FindDeep("Row1"));
        Scene.Frames(1);
        Assert.Equal("Image/event_image/event_image_01_0", SpriteName(background));
    }
}
