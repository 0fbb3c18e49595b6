using UnityEngine;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// メインキャラクター
/// </summary>
public class CharacterTests : GameTest {

    private static string SpriteName(string name) {
        Sprite sprite = Find(name).GetComponent<SpriteRenderer>().sprite;
        return sprite == null ? null : sprite.name;
    }

    [Fact]
    public void StageBackgroundFramesTapAnimationAndEnemy() {
        App.stage = 2;
        Scene.Load();
        TouchProd touchProd = Find("TouchProd").GetComponent<TouchProd>();

        // 13 frames are about 0.217 s, past the 0.2 s animChangeTime set in Scene.Load.
        Scene.Frames(13);
        Assert.Equal("Image/main_bg/eventCG_bg1", SpriteName("TouchProd"));
        Assert.Equal("Image/chara/DQN1_1_1", SpriteName("chara"));
        Scene.Frames(13);
        Assert.Equal("Image/chara/DQN1_1_2", SpriteName("chara"));

        App.isExpClock = true;
        Scene.Frames(1);
        Assert.Equal(1, touchProd.status);
        Assert.False(App.isExpClock);
        // Together with the frame before, 31 frames are about 0.517 s, past the 0.5 s tapAnimTime.
        Scene.Frames(30);
        Assert.Equal(0, touchProd.status);

        App.isEnemyExist = true;
        Scene.Frames(1);
        Assert.Equal("Image/enemy_bg/enemyCG02", SpriteName("TouchProd"));
        Assert.Null(SpriteName("chara"));
        App.isEnemyExist = false;
        Scene.Frames(1);
        Assert.Equal("Image/main_bg/eventCG_bg1", SpriteName("TouchProd"));
        Assert.NotNull(SpriteName("chara"));
    }

    [Fact]
    public void EnemyPresentOnTheFirstFrameShowsItsBackground() {
        App.stage = 3;
        App.isEnemyExist = true;
        Scene.Load();
        Scene.Frames(1);
        Assert.Equal("Image/enemy_bg/enemyCG03", SpriteName("TouchProd"));
        App.isEnemyExist = false;
        Scene.Frames(1);
        // Stage 2 expected eventCG_bg1 and enemyCG02; stage 3 expects eventCG_bg2 and enemyCG03.
        Assert.Equal("Image/main_bg/eventCG_bg2", SpriteName("TouchProd"));
    }
}
