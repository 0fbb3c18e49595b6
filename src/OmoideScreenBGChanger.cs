/*
 * Shows the event image for the selected entry in its _0 or _1 variant. Start selects the current
 * stage and clears the destroyed flag. Update reloads the image when App.selectOmoideID changes
 * and switches variant when App.isDestroyedBGChange flips.
 */
using UnityEngine;
using SylaRiaFramework;

public class OmoideScreenBGChanger : MonoBehaviour {

    private UnityEngine.UI.Image image;
    private bool isChange;
    private int omoideID;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {

        this.image = this.GetComponent<UnityEngine.UI.Image>();

        SylaRiaFramework.App.selectOmoideID = SylaRiaFramework.App.stage;
        SylaRiaFramework.App.isDestroyedBGChange = false;
        // {0:D2} pads the ID to two digits, so ID 3 loads event_image_03_0.
        this.image.sprite = Resources.Load<Sprite>(string.Format("Image/event_image/event_image_{0:D2}_0", SylaRiaFramework.App.selectOmoideID));

    }
	
    /// <summary>
    /// 更新処理
    /// </summary>
	void Update () {
        // omoideID starts at 0, so a nonzero selection loads on the first frame again.
        if (this.omoideID != SylaRiaFramework.App.selectOmoideID) {
            this.image.sprite = Resources.Load<Sprite>(string.Format("Image/event_image/event_image_{0:D2}_0", SylaRiaFramework.App.selectOmoideID));
            this.omoideID = SylaRiaFramework.App.selectOmoideID;
        }

        // isChange holds the last flag value applied, so each toggle loads a sprite once rather
        // than every frame.
        if (this.isChange != SylaRiaFramework.App.isDestroyedBGChange) {
            if (!this.isChange && SylaRiaFramework.App.isDestroyedBGChange) {
                this.image.sprite = Resources.Load<Sprite>(string.Format("Image/event_image/event_image_{0:D2}_1", SylaRiaFramework.App.selectOmoideID));
            } else {
                this.image.sprite = Resources.Load<Sprite>(string.Format("Image/event_image/event_image_{0:D2}_0", SylaRiaFramework.App.selectOmoideID));
            }
            this.isChange = SylaRiaFramework.App.isDestroyedBGChange;
        }
    }
}
