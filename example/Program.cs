/*
 * Runs one session of the game without an engine: it points the server root at a local folder,
 * fills App with save data and memory sizes, loads the scene and runs 61 frames, taps an album row
 * and then the memory toggle with one frame after each, and prints the console text and the sprite
 * and label state of the main windows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SylaRiaFramework;

/// <summary>
/// エンジンの役: シーンを読み込み、フレームを回し、タップを届けて画面を表示する
/// </summary>
public static class Program {

    static void Main() {
        // このマシン上のサーバー代用品を指す
        Server.APP_ROOT = new Uri(Path.Combine(AppContext.BaseDirectory, "server")).AbsoluteUri;
        Server.binds["admode"] = "1";

        // 読み込み済みのセーブデータ
        App.stage = 3;
        // Index 0 is stage 1: stages 1 and 2 hold 0, stage 3 holds 1, and stages 4 to 10 are
        // negative, so they stay locked.
        App.omoide = new[] { 0, 0, 1, -1, -1, -1, -1, -1, -1, -1 };
        App.dailywork = new[] { 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        App.cntLookedStory = new[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        App.enemyLog = new string[,] {
            { "0", "被害なし", "1200", "Enemy 1" },
            { "2", "被害なし", "0", "Enemy 3" },
            { null, null, null, null },
            { null, null, null, null },
        };
        App.storyTexts = new List<List<string>> { new List<string> { "first", "second" } };
        // Console here is the game's component type, not System.Console, which is why the prints
        // below spell System.Console out.
        Util.texAmountSize = 12 * Console.SIZE_MB;
        SoundManager.soundAmountSize = 3 * Console.SIZE_MB;

        Scene.Load();
        // 61 frames of 1/60 s move Time.time to about 1.017 s.
        Scene.Frames(61);
        // FindDeep gives null if no Row3 exists under WindowOmoide by now, and Tap then throws.
        Scene.Tap(GameObject.Find("WindowOmoide").FindDeep("Row3"));
        Scene.Frames(1);
        Scene.Tap(GameObject.Find("OmoideButton"));
        Scene.Frames(1);

        System.Console.Write(GameObject.Find("Console").GetComponent<Text>().text);
        System.Console.WriteLine("background: " + Name(GameObject.Find("TouchProd").GetComponent<SpriteRenderer>().sprite));
        System.Console.WriteLine("character: " + Name(GameObject.Find("chara").GetComponent<SpriteRenderer>().sprite));
        foreach (Button row in GameObject.Find("RowOmoide").GetComponentsInChildren<Button>(true)) {
            System.Console.WriteLine("album " + row.gameObject.name + ": " + Name(row.GetComponent<Image>().sprite) + (row.enabled ? "" : " (locked)"));
        }
        System.Console.WriteLine("memory " + App.selectOmoideID + ": " + Name(GameObject.Find("OmoideBG").GetComponent<Image>().sprite)
            + ", toggle " + Name(GameObject.Find("OmoideButton").GetComponent<Image>().sprite));
        foreach (Text text in GameObject.Find("WindowShop").GetComponentsInChildren<Text>(true)) {
            // Line breaks become " / " so each label stays on one line; a parent without a Button,
            // such as label_d, gives null, which is not equal to false, so it never shows "(off)".
            System.Console.WriteLine("shop " + text.transform.parent.gameObject.name + ": " + text.text.Replace(System.Environment.NewLine, " / ")
                + (text.transform.parent.GetComponent<Button>()?.interactable == false ? " (off)" : ""));
        }
        foreach (string row in new[] { "RowDailyWork", "RowStory", "RowSubStory" }) {
            System.Console.WriteLine(row + ": " + string.Join(" ", GameObject.Find(row).GetComponentsInChildren<Image>(true).Select(i => Name(i.sprite))));
        }
        GameObject arrow = GameObject.Find("tutorial_arrow");
        System.Console.WriteLine("tutorial: popup " + (GameObject.Find("tutorial_1") != null ? "tutorial_1" : "(none)")
            + ", arrow at " + arrow.transform.position.x + "," + arrow.transform.position.y);
    }

    static string Name(Sprite sprite) {
        return sprite == null ? "(none)" : sprite.name;
    }
}
