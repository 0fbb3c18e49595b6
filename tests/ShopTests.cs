/*
 * Checks how the shop window fills its enemy log rows and ad buttons from App.enemyLog and the
 * server's admode binding. Each enemyLog row holds an enemy index, an outcome text, a damage value
 * and a name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;
using Xunit;

/// <summary>
/// ショップ
/// </summary>
public class ShopTests : GameTest {

    /// <summary>
    /// Reads the label of the child named Text under the given object.
    /// </summary>
    private static string Label(string key) {
        return Find(key).FindDeep("Text").GetComponent<Text>().text;
    }

    [Fact]
    public void EnemyLogRowsShowTheEnemyAndDamageAndAdButtonsFollowAdmode() {
        // With admode 1, the review and free buttons stay interactable.
        Server.binds["admode"] = "1";
        // Index 0 maps to icon_enemy_1 and index 4 to icon_enemy_5. Damage 1200 is shown under the
        // name, while damage 0 shows 被害なし.
        App.enemyLog[0, 0] = "0";
        App.enemyLog[0, 2] = "1200";
        App.enemyLog[0, 3] = "Enemy 1";
        App.enemyLog[1, 0] = "4";
        App.enemyLog[1, 1] = "被害なし";
        App.enemyLog[1, 2] = "0";
        App.enemyLog[1, 3] = "Enemy 5";
        Scene.Load();
        Scene.Frames(1);

        Assert.Equal("Enemy 1" + Environment.NewLine + "1200", Label("bt_enemy_log_1"));
        Assert.Equal("Image/enemy/icon_enemy_1", SpriteName(Find("bt_enemy_log_1")));
        Assert.Equal("Enemy 5" + Environment.NewLine + "被害なし", Label("bt_enemy_log_2"));
        Assert.Equal("Image/enemy/icon_enemy_5", SpriteName(Find("bt_enemy_log_2")));
        Assert.True(Find("bt_review").GetComponent<Button>().interactable);
        Assert.True(Find("bt_free").GetComponent<Button>().interactable);
    }

    [Fact]
    public void UnparsedRowsHideZeroDamageDependsOnTheEnemyAndOtherAdmodeBlanksAdButtons() {
        Server.binds["admode"] = "0";
        // A non-numeric index hides the row's image and disables its button.
        App.enemyLog[0, 0] = "x";
        App.enemyLog[1, 0] = "1";
        App.enemyLog[1, 1] = "逃げられた";
        App.enemyLog[1, 3] = "Enemy 2";
        Scene.Load();
        // The review label and sprite are filled first, so that blanking them under admode 0 can
        // be seen.
        Find("bt_review").FindDeep("Text").GetComponent<Text>().text = "review";
        Find("bt_review").GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/UI/bt_review");
        Scene.Frames(1);

        Assert.False(Find("bt_enemy_log_1").GetComponent<Image>().enabled);
        Assert.False(Find("bt_enemy_log_1").GetComponent<Button>().interactable);
        Assert.Equal("Enemy 2" + Environment.NewLine + "被害なし", Label("bt_enemy_log_2"));
        Assert.Equal(string.Empty, Label("bt_review"));
        Assert.Null(SpriteName(Find("bt_review")));
        Assert.False(Find("bt_review").GetComponent<Button>().interactable);
        Assert.False(Find("bt_free").GetComponent<Button>().interactable);

        // With an enemy present, a newly added ShopContents draws the same row with its outcome
        // text instead of 被害なし.
        App.isEnemyExist = true;
        Find("WindowShop").AddComponent<ShopContents>();
        Scene.Frames(1);
        Assert.Equal("Enemy 2" + Environment.NewLine + "逃げられた", Label("bt_enemy_log_2"));
    }
}
