// Stand-in for the engine's part: loading the game's one scene and its prefabs (the scene files are not
// written, so this creates their objects with the Inspector values the scripts need), running frames and delivering taps.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SylaRiaFramework;

public static class Scene {

    /// <summary>
    /// シーンを読み込む
    /// </summary>
    public static void Load() {
        // Awake runs inside AddComponent and sets CameraUtility.instance before these positions
        // are filled in; SceneTrans throws KeyNotFoundException for any scene name not added here.
        CameraUtility camera = new GameObject("Main Camera").AddComponent<CameraUtility>();
        camera.scenePos["HomeScene"] = new Vector3(0f, 0f, -10f);
        camera.scenePos["TapScene"] = new Vector3(1280f, -1920f, -10f);
        camera.scenePos["StoryModeScene"] = new Vector3(0f, -3840f, -10f);
        // Passing component types to the constructor adds each one and runs its Awake at once, in
        // the listed order.
        new GameObject("StoryController", typeof(StoryController));
        new GameObject("Console", typeof(Text), typeof(Console));

        // TouchProd's Awake runs before the three timings below are set and before its chara child
        // exists; both are in place by its Start, which the first frame calls.
        TouchProd touchProd = new GameObject("TouchProd", typeof(SpriteRenderer)).AddComponent<TouchProd>();
        touchProd.animChangeTime = 0.2f;
        touchProd.animTapChangeTime = 0.1f;
        touchProd.tapAnimTime = 0.5f;
        Child(touchProd.gameObject, "chara", typeof(SpriteRenderer));

        GameObject meiwaku = new GameObject("MeiwakuAnim", typeof(SpriteRenderer), typeof(MeiwakuAnim));
        meiwaku.SendMessage("Init", Resources.Load<Sprite>("Image/meiwaku"));
        new GameObject("SpecialAnimation", typeof(Animator), typeof(SpecialAnimation));
        GameObject footer = new GameObject("Footer", typeof(RectTransform), typeof(Suspension));
        Child(footer, "RowFooter", typeof(RectTransform));
        new GameObject("TutorialController", typeof(TutorialController));

        GameObject status = new GameObject("WindowStatus", typeof(StatusContents));
        Child(status, "RowDailyWork");
        Child(status, "RowSubStory");
        Child(status, "RowStory");

        GameObject shop = new GameObject("WindowShop", typeof(ShopContents));
        foreach (string key in new[] { "bt_review", "bt_share", "bt_free", "bt_destroy_enemy", "bt_boost", "label_d",
            "bt_enemy_log_1", "bt_enemy_log_2", "bt_enemy_log_3", "bt_enemy_log_4" }) {
            // label_d gets only an Image, so it has no click handler and Program's "(off)" check
            // never applies to it.
            GameObject button = key == "label_d" ? Child(shop, key, typeof(Image)) : Child(shop, key, typeof(Image), typeof(Button));
            Child(button, "Text", typeof(Text));
        }

        GameObject omoide = new GameObject("WindowOmoide", typeof(OmoideContents));
        Child(omoide, "RowOmoide");
        Child(omoide, "OmoideBG", typeof(Image), typeof(OmoideScreenBGChanger));
        Child(omoide, "OmoideButton", typeof(Image), typeof(OmoideButton));

        // Add removes each registered object and its children from the scene, so Find and the
        // frame loop skip these templates; Instantiate copies only their component types and
        // children.
        Resources.Add("Prefab/StatusImage", new GameObject("StatusImage", typeof(Image), typeof(Button)));
        GameObject memoirs = new GameObject("SubStoryMemoirsPopup", typeof(SubStoryMemoirsPopup));
        Child(memoirs, "Text", typeof(Text));
        Resources.Add("Prefab/SubStoryMemoirsPopup", memoirs);
        Resources.Add("Prefab/tutorial_arrow", new GameObject("tutorial_arrow", typeof(SpriteRenderer)));
        Resources.Add("Prefab/SimplePop", new GameObject("SimplePop"));
    }

    /// <summary>
    /// 1/60 秒のフレームを回す
    /// </summary>
    public static void Frames(int count) {
        for (int i = 0; i < count; i++) {
            PlayerLoop.Frame(1f / 60f);
        }
    }

    /// <summary>
    /// イベントシステムと同じくタップを届ける
    /// </summary>
    public static void Tap(GameObject target) {
        target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
    }

    /// <summary>
    /// The child's components are created and woken before it is attached to the parent.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, params Type[] components) {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }
}
