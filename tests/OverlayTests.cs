/*
 * Checks the overlays drawn over the game: the debug console text, a fading nuisance effect, an
 * animator switched by a flag, and a footer sized from the screen. Each test loads the scene and
 * steps a counted number of frames before reading components back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// デバッグコンソール、迷惑エフェクト、特別アニメ、フッター
/// </summary>
public class OverlayTests : GameTest {

    [Fact]
    public void ConsoleShowsFpsMemoryAndResumeTimersEvery61Frames() {
        // Sizes are given in Console.SIZE_MB units, so the report reads 2.00MB and 0.50MB with two
        // decimals, while the resume timers show one decimal.
        Util.texAmountSize = 2 * Console.SIZE_MB;
        SoundManager.soundAmountSize = Console.SIZE_MB / 2;
        App.resumeTimer = 1.5f;
        App.oldResumeTimer = 2f;
        Scene.Load();
        Text text = Find("Console").GetComponent<Text>();

        // The text stays empty for 60 frames and is first written on the 61st, ending in three
        // blank lines.
        Scene.Frames(60);
        Assert.Equal(string.Empty, text.text);
        Scene.Frames(1);
        Assert.Equal(string.Join(Environment.NewLine, "-----FPS解析-----", "60.000 FPS", "60.000 FPS ave",
            "TextureSizeOnMem:2.00MB", "audioSizeOnMem:0.50MB", "resume:1.5", "old resume:2.0", "", "", ""), text.text);
    }

    [Fact]
    public void NuisanceEffectFadesJittersAndIsGoneAfterOneSecond() {
        Scene.Load();
        SpriteRenderer effect = Find("MeiwakuAnim").GetComponent<SpriteRenderer>();

        // At the scene's frame timing, 15 frames bring alpha to about 0.75 and 30 frames to about
        // 0.5, a linear fade. Scale jitters within 0.8 to 1.2, and after 61 frames the object is
        // gone.
        Scene.Frames(15);
        Assert.InRange(effect.color.a, 0.74f, 0.76f);
        Scene.Frames(15);
        Assert.InRange(effect.color.a, 0.49f, 0.51f);
        Assert.InRange(effect.transform.localScale.x, 0.8f, 1.2f);
        Scene.Frames(31);
        Assert.Null(Find("MeiwakuAnim"));
    }

    [Fact]
    public void SpecialAnimationPlaysWhileTheEffectFlagIsOn() {
        App.isEffectAnim = true;
        Scene.Load();
        Animator animator = Find("SpecialAnimation").GetComponent<Animator>();

        // The animator state follows App.isEffectAnim on every frame: it goes to Stop when the
        // flag is off and back to effect_1 when it is on again.
        Scene.Frames(1);
        Assert.Equal("effect_1", animator.stateName);
        App.isEffectAnim = false;
        Scene.Frames(1);
        Assert.Equal("Stop", animator.stateName);
        App.isEffectAnim = true;
        Scene.Frames(1);
        Assert.Equal("effect_1", animator.stateName);
    }

    [Fact]
    public void FooterScalesWithTheScreenAndPublishesItsRow() {
        Screen.height = 1920;
        Scene.Load();
        // A screen height of 1920 gives a footer 640 wide and about 0.79 of 280 high, and the
        // row's y of -500 is copied into App.FOOTER_POSITION_Y.
        Find("RowFooter").transform.position = new Vector3(0f, -500f, 0f);

        Scene.Frames(1);
        Vector2 size = Find("Footer").GetComponent<RectTransform>().sizeDelta;
        Assert.Equal(640f, size.x);
        Assert.InRange(size.y, 280f * 0.78f, 280f * 0.80f);
        Assert.Equal(-500f, App.FOOTER_POSITION_Y);
    }
}
