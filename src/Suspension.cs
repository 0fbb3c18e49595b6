/*
 * Resizes this RectTransform every frame to 640 wide by 280 times alpha high, and publishes the
 * RowFooter child's world y position to App.FOOTER_POSITION_Y.
 */
using UnityEngine;

public class Suspension : MonoBehaviour {

    private RectTransform rt;
    private RectTransform footerPos;
    
    public float alpha = 1f;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        this.rt = GetComponent<RectTransform>();
        // alpha rises slowly with screen height and is clamped to 0.5 through 1. A height of 1136
        // gives about 0.73, so the panel is about 204 high.
        this.alpha = Mathf.Clamp((Mathf.Pow(Screen.height, 0.01f) * 10f) - 10, 0.5f, 1f);
       
        Debug.Log("ScreenHeight:" + Screen.height + "/a:" + ((Mathf.Pow(Screen.height, 0.01f) * 10f) - 10));

        this.footerPos = this.transform.FindChild("RowFooter").GetComponent<RectTransform>();
	}
	
    ///　更新処理
	void Update () {
        this.rt.sizeDelta = new Vector2(640f, 280f * this.alpha);
        SylaRiaFramework.App.FOOTER_POSITION_Y = this.footerPos.transform.position.y;
    }
}
