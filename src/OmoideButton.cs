/*
 * Lets a click switch the selected entry between its normal and destroyed background by flipping
 * the shared App.isDestroyedBGChange flag. Every frame, the button sprite is chosen from that
 * entry's App.omoide value and the flag. The two sprites load lazily on the first Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// おもいで
/// </summary>
public class OmoideButton : MonoBehaviour, IPointerClickHandler {

    private Image uiimage;
    private Sprite[] sprites;

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init() {

        if (this.sprites == null) {
            this.sprites = new Sprite[2];
            this.sprites[0] = Resources.Load<Sprite>("Image/UI/bt_fuck");
            this.sprites[1] = Resources.Load<Sprite>("Image/UI/bt_fucking");
        }

        if (this.uiimage == null) {
            this.uiimage = this.GetComponent<Image>();
            this.uiimage.sprite = this.sprites[0];
        }
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update() {

        this.Init();

        // selectOmoideID is 1-based, so ID 3 reads App.omoide[2]. A value of 0 also clears the
        // flag, so the destroyed background cannot stay on for such an entry.
        int modeValue = SylaRiaFramework.App.omoide[SylaRiaFramework.App.selectOmoideID - 1];
        if (modeValue == 0) {
            // 関係値が０の時のみ
            SylaRiaFramework.App.isDestroyedBGChange = false;
            this.uiimage.sprite = this.sprites[0];
        } else if (modeValue == 1 && !SylaRiaFramework.App.isDestroyedBGChange) {
            // Value 1 shows the second sprite while the flag is off and the first sprite once it
            // is on. Any other value leaves the sprite as it was.
            this.uiimage.sprite = this.sprites[1];
        } else if (modeValue == 1 && SylaRiaFramework.App.isDestroyedBGChange) {
            this.uiimage.sprite = this.sprites[0];
        }
    }

    /// <summary>
    /// クリックで背景の切り替えを反転する
    /// </summary>
    /// <param name='eventData'></param>
    public void OnPointerClick(PointerEventData eventData) {

        Debug.Log("selectOmoideID:" + SylaRiaFramework.App.selectOmoideID);

        int modeValue = SylaRiaFramework.App.omoide[SylaRiaFramework.App.selectOmoideID - 1];
        // Only positive values let a click flip the flag. OmoideScreenBGChanger reads the same
        // flag to swap its image.
        if (modeValue <= 0) {
            return;
        }
        SylaRiaFramework.App.isDestroyedBGChange = !SylaRiaFramework.App.isDestroyedBGChange;
    }
}
