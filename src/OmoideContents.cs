/*
 * Creates one StatusImage entry per App.omoide slot under RowOmoide and keeps each entry's icon
 * and button in step with that array. Start copies the array and draws every slot. Update compares
 * the copy with the shared array each frame, stops checking once App.isFinish is set, and redraws
 * only the slots that changed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SylaRiaFramework;

public class OmoideContents : MonoBehaviour {

    private Dictionary<string, GameObject> obj;

    private int[] omoide;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start() {
        // objの取得
        obj = new Dictionary<string, GameObject>();
        obj.Add("RowOmoide", transform.FindDeep("RowOmoide"));

        omoide = new int[SylaRiaFramework.App.omoide.Length];

        // StatusContentsゲームオブジェクト生成
        for (int i = 0; i < omoide.Length; i++) {
            // Entries are named Row1, Row2 and so on; UpdateOmoide finds them by these names.
            Util.CreateGameObject("Prefab/StatusImage", "Row" + (i + 1), obj["RowOmoide"].transform);
            this.omoide[i] = SylaRiaFramework.App.omoide[i];
            this.UpdateOmoide(i);
        }
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update() {

        if (SylaRiaFramework.App.isFinish) {
            return;
        }

        for (int i = 0; i < omoide.Length; i++) {
            if (this.omoide[i] != SylaRiaFramework.App.omoide[i]) {
                this.omoide[i] = SylaRiaFramework.App.omoide[i];
                this.UpdateOmoide(i);
            }
        }
    }

    /// <summary>
    /// おもいで画像を更新
    /// </summary>
    /// <param name="n"></param>
    private void UpdateOmoide(int n) {

        if (n >= omoide.Length || n < 0) {
            return;
        }
        // From here n is 1-based, so slot 0 maps to Row1, event_icon1 and selectOmoideID 1.
        n++;
        Image image = obj["RowOmoide"].FindDeep("Row" + n).GetComponent<Image>();
        Button button = obj["RowOmoide"].FindDeep("Row" + n).GetComponent<Button>();
        // タップでこのおもいでを選択
        if (button.onClick.GetPersistentEventCount() == 0) {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate () { SylaRiaFramework.App.selectOmoideID = n; });
        }

        // Negative values hide the icon and disable the button; 0 and above show it.
        if (this.omoide[n - 1] >= 0) {
            image.sprite = Resources.Load<Sprite>("Image/event_icon/event_icon" + n);
            button.enabled = true;
        } else {
            image.sprite = null;
            button.enabled = false;
        }
    }
}
