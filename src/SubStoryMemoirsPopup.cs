/*
 * Shows the selected story's lines in a popup, each followed by a blank line, with the joined text
 * passed through App.Rep. Closing resets the selection to 0. A popup opened with no story selected
 * (ID 0 or less) destroys itself at start.
 */
using UnityEngine;
using SylaRiaFramework;
using System.Linq;
using System.Text;
using Vexpot;
using UnityEngine.UI;

public class SubStoryMemoirsPopup : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // 本文テキストの取得
        GameObject textObj = this.transform.FindDeep("Text", false);
        var bodyText = textObj.GetComponent<Text>();

        if (App.selectStoryID <= 0) {
            Destroy(gameObject);
            return;
        }

        var builder = new StringBuilder();
        // Story IDs are one-based: ID 3 reads storyTexts[2].
        foreach (var text in App.storyTexts[App.selectStoryID -1]) {
            builder.Append(text + System.Environment.NewLine + System.Environment.NewLine);
        }

        bodyText.text = App.Rep(builder.ToString());
    }

    public void OnClose() {
        // 選択中のストーリーをリセットして閉じる
        App.selectStoryID = 0;
        Destroy(gameObject);
    }

}
