/*
 * Builds the daily work, sub story and story icon rows from the StatusImage prefab and keeps their
 * sprites and buttons in step with App.dailywork and App.cntLookedStory. Start fills whichever
 * rows exist and copies the shared arrays. Update compares the copies each frame, unless
 * App.isFinish is set, and redraws the slots that changed. Taps do nothing until tutorial_complete
 * user data exists, and App.isEventClickTrigger lets one tap through at a time. A daily work tap
 * downloads an image and opens a popup, a story tap loads the story scene, and a sub story tap
 * opens a memoirs popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.IO;
using SylaRiaFramework;

public class StatusContents : MonoBehaviour {

    private string[] log = new string[4];

    private int[] omoide;
    /// <summary>
    /// story and dailywork hold the values last drawn; a slot is redrawn only when the shared value
    /// differs.
    /// </summary>
    private int[] story;
    private int[] dailywork;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {

        var row1 = transform.FindDeep("RowDailyWork");
        if (row1 != null) {
            this.dailywork = new int[SylaRiaFramework.App.dailywork.Length];
            // Nine icons, Image1 to Image9, are created, so App.dailywork needs at least nine
            // entries.
            for (int i = 0; i < 9; i++) {
                Util.CreateGameObject("Prefab/StatusImage", "Image" + (i + 1), row1.transform);
                this.dailywork[i] = SylaRiaFramework.App.dailywork[i];
                this.UpdateDailyWork(i);
            }
        }

        var row2 = transform.FindDeep("RowSubStory");
        if (row2 != null) {
            // Because i starts at 1, this creates Image2 to Image10 with no array copy. The icons
            // in this row are drawn by UpdateStory alongside the story row.
            for (int i = 1; i < 10; i++) {
                Util.CreateGameObject("Prefab/StatusImage", "Image" + (i + 1), row2.transform);
            }
        }

        var row3 = transform.FindDeep("RowStory");
        if (row3 != null) {
            story = new int[SylaRiaFramework.App.cntLookedStory.Length];
            // Ten story icons, Image1 to Image10, are created. Each UpdateStory call also draws
            // the sub story icon with the same number.
            for (int i = 0; i < 10; i++) {
                Util.CreateGameObject("Prefab/StatusImage", "Image" + (i + 1), row3.transform);
                this.story[i] = SylaRiaFramework.App.cntLookedStory[i];
                this.UpdateStory(i);
            }
        }
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update() {

        if (SylaRiaFramework.App.isFinish) {
            return;
        }

        // The bounds match the counts created in Start: nine daily work slots and ten story slots.
        for (int i = 0; i < 9; i++) {
            if (this.dailywork[i] == SylaRiaFramework.App.dailywork[i]) {
                continue;
            }
            this.dailywork[i] = SylaRiaFramework.App.dailywork[i];
            this.UpdateDailyWork(i);
        }

        for (int i = 0; i < 10; i++) {
            if (this.story[i] == SylaRiaFramework.App.cntLookedStory[i]) {
                continue;
            }
            this.story[i] = SylaRiaFramework.App.cntLookedStory[i];
            this.UpdateStory(i);
        }
    }

    /// <summary>
    /// デイリーワーク画像を更新
    /// </summary>
    /// <param name="i"></param>
    private void UpdateDailyWork(int i) {

        if (i >= dailywork.Length || i < 0) {
            return;
        }

        GameObject row = transform.FindDeep("RowDailyWork").gameObject;

        // 最初にボタンのセッティング
        Transform t = row.transform.FindDeep("Image" + (i + 1)).transform;
        // このボタンの方は変更がないので
        Button button = t.GetComponent<Button>();
        // When the button has no persistent (Inspector) listeners, the one added here replaces the last.
        if (button.onClick.GetPersistentEventCount() == 0) {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate () {

                // Taps are ignored until the tutorial_complete user data exists.
                if (!User.IsUserData("tutorial_complete")) {
                    return;
                }

                // App.isEventClickTrigger blocks a second tap while the first is being handled; it
                // is set here, and this class clears it only when the download fails.
                if (!App.isEventClickTrigger) {
                    App.isEventClickTrigger = true;
                    // ButtonDailyWorkThum only starts the download; the popup appears when it
                    // finishes. The redraw below runs at once.
                    ButtonDailyWorkThum(i);
                    UpdateDailyWork(i);
                }
            });
        }
        ////////////////////////////////
        // ここから下は画像の設定

        Image daiImage = t.gameObject.GetComponent<Image>();
        // A 0 entry shows Image/None with the button off. Any other value shows icon__Father{i}
        // with i 0-based, so slot 0 loads icon__Father0.
        if (SylaRiaFramework.App.dailywork[i] == 0) {
            daiImage.sprite = Resources.Load<Sprite>("Image/None");
            button.interactable = false;
        } else {
            daiImage.enabled = true;
            daiImage.sprite = Resources.Load<Sprite>(string.Format("Image/evo_icon/icon__Father{0}", i));
            button.interactable = true;
        }
    }

    /// <summary>
    /// The server file name and the popup both derive from fileID, so fileID 2 fetches
    /// icon__Father2.png.
    /// </summary>
    private IEnumerator EvoShare(int fileID, Action<int> callback) {

        // Downloads the face image for fileID and writes it to Img/src.png under the persistent
        // data path; on a download error the callback is never called and the tap guard is cleared.
        using (WWW www = new WWW(SylaRiaFramework.Server.APP_ROOT + "/screenshot/face/" + "icon__Father" + fileID + ".png")) {
            // Yielding the WWW object waits until the request finishes.
            yield return www;
            if (www.error != null) {
                Debug.Log(www.error);
                App.isEventClickTrigger = false;
                yield break;
            }

            Directory.CreateDirectory(Application.persistentDataPath + "/Img");
            // Every download overwrites the same src.png, so only the latest image is kept.
            File.WriteAllBytes(Application.persistentDataPath + "/Img/src.png", www.bytes);

            callback(fileID);
        }
    }

    public void ButtonDailyWorkThum(int id) {


        if (id >= 0) {
            // Entry id of App.isAnnotation[1] is cleared at tap time, whether or not the download
            // later succeeds.
            SylaRiaFramework.App.isAnnotation[1][id] = false;
            StartCoroutine(this.EvoShare(id, evoRes => {

                // The popup key is 1-based, so fileID 0 opens dailywork_1.
                Util.CreateSimplePop("dailywork_" + (evoRes + 1));
            }));
        }
    }


    /// <summary>
    /// ストーリー画像を更新
    /// </summary>
    /// <param name="i"></param>
    private void UpdateStory(int i) {

        if (i >= this.story.Length || i < 0) {
            return;
        }

        // From here i is 1-based, so slot 0 uses Image1, cntLookedStory[0] and icon story_00.
        i++;
        // CGギャラリーの画像の設定
        GameObject row = transform.FindDeep("RowStory");
        GameObject obj;
        Image img;
        Button button;
        if (row != null) {

            obj = row.transform.FindDeep("Image" + (i)).gameObject;
            button = obj.GetComponent<Button>();
            img = obj.GetComponent<Image>();

            // As in UpdateDailyWork, the listener added here replaces the previous redraw's
            // listener unless persistent listeners exist.
            if (button.onClick.GetPersistentEventCount() == 0) {
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(delegate () {

                    if (!User.IsUserData("tutorial_complete")) {
                        return;
                    }

                    if (!App.isEventClickTrigger) {
                        App.isEventClickTrigger = true;
                        // The story number passed on is 1-based, so slot 0 passes 1 to
                        // ButtonStoryThum.
                        ButtonStoryThum(i);
                        // i is 1-based here, and UpdateStory takes the 0-based index.
                        UpdateStory(i - 1);
                    }
                });
            }

            if (SylaRiaFramework.App.cntLookedStory[i - 1] == 0) {
                img.sprite = Resources.Load<Sprite>("Image/None");
                button.interactable = false;
            } else {
                img.enabled = true;
                // {0:D2} of i - 1 gives two digits, so Image3 loads story_02.
                img.sprite = Resources.Load<Sprite>(string.Format("Image/story_icon/story_{0:D2}", i - 1));
                button.interactable = true;
            }
        }

        row = transform.FindDeep("RowSubStory");
        if (row != null) {
            // The sub story icon with the same number is drawn from the same cntLookedStory entry.
            // The null check lets a missing Image object be skipped, and Start creates only Image2
            // to Image10 in this row.
            obj = row.transform.FindDeep("Image" + (i));
            if (obj != null) {
                button = obj.GetComponent<Button>();
                img = obj.GetComponent<Image>();

                if (button.onClick.GetPersistentEventCount() == 0) {
                    button.onClick.RemoveAllListeners();
                    button.onClick.AddListener(delegate () {

                        if (!User.IsUserData("tutorial_complete")) {
                            return;
                        }

                        if (!App.isEventClickTrigger) {
                            App.isEventClickTrigger = true;
                            // ButtonSubStoryThum turns this 1-based number back into the 0-based
                            // App.selectStoryID.
                            ButtonSubStoryThum(i);
                            UpdateStory(i - 1);
                        }
                    });
                }

                if (SylaRiaFramework.App.cntLookedStory[i - 1] == 0) {
                    img.sprite = Resources.Load<Sprite>("Image/None");
                    button.interactable = false;
                } else {
                    img.enabled = true;
                    img.sprite = Resources.Load<Sprite>(string.Format("Image/substory_icon/story_{0:D2}", i - 1));
                    button.interactable = true;
                }
            }
        }

    }

    /// <summary>
    /// Takes the 1-based story number; anything below 1 does nothing.
    /// </summary>
    public void ButtonStoryThum(int id) {
        if (id >= 1) {
            StoryController.instance.StoryInit(id);
            CameraUtility.instance.SceneTrans("StoryModeScene");
        }
    }

    public void ButtonSubStoryThum(int id) {

        if (id >= 1) {
            // Example: number 3 stores 2 in App.selectStoryID before the popup is created.
            SylaRiaFramework.App.selectStoryID = id - 1;
            Util.CreateGameObject("Prefab/SubStoryMemoirsPopup", "SubStoryMemoirsPopup", null);
        }
    }
}
