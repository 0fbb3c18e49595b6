/*
 * Sets up the shop panel once, in Start. It finds each named child and hides the review and free
 * buttons unless the server binding admode is "1". It then fills the four enemy log buttons from
 * App.enemyLog with an enemy icon and a damage line. keys and ids run in parallel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SylaRiaFramework;

public class ShopContents : MonoBehaviour {

    private Dictionary<string, GameObject> objDic;
    private Dictionary<string, Button> buttonDic;

    /// <summary>
    /// Entries 6 to 9 map bt_enemy_log_1 to bt_enemy_log_4 onto log rows 1 to 4. The zeros belong
    /// to the other keys and are never read.
    /// </summary>
    private int[] ids = { 0, 0, 0, 0, 0, 0, 1, 2, 3, 4 };
    private string[] keys = { "bt_review", "bt_share", "bt_free", "bt_destroy_enemy", "bt_boost",
        "label_d", "bt_enemy_log_1", "bt_enemy_log_2", "bt_enemy_log_3", "bt_enemy_log_4"};

    /// <summary>
    /// 初期化
    /// </summary>
    void Start() {
        objDic = new Dictionary<string, GameObject>();
        buttonDic = new Dictionary<string, Button>();

        for (int i = 0; i < this.keys.Length; i++) {

            // The key is added before the null check, so a missing child still gets a null objDic
            // entry but no buttonDic entry.
            objDic.Add(keys[i], transform.FindDeep(keys[i]));
            if (objDic[keys[i]] == null) {
                continue;
            }
            buttonDic.Add(keys[i], objDic[keys[i]].GetComponent<Button>());

            Image image = objDic[keys[i]].GetComponent<Image>();
            Text text = objDic[keys[i]].FindDeep("Text").GetComponent<Text>();
            if (keys[i] == "bt_review") {

                if (Server.GetBind("admode") == "1") {
                    buttonDic[keys[i]].interactable = true;
                } else {
                    image.sprite = null;
                    text.text = string.Empty;
                    buttonDic[keys[i]].interactable = false;
                }

            } else if (keys[i] == "bt_free") {

                if (Server.GetBind("admode") == "1") {
                    buttonDic[keys[i]].interactable = true;
                } else {
                    image.sprite = null;
                    text.text = string.Empty;
                    buttonDic[keys[i]].interactable = false;
                }
            } else if (keys[i] == "bt_destroy_enemy") {

            } else if (keys[i] == "label_d") {

            } else if (keys[i].IndexOf("bt_enemy_log") >= 0) {

                int num = 0;
                // Column 0 of the log row must parse as an integer enemy number. If it does not,
                // the slot is blanked and disabled. Example: "2" later loads icon_enemy_3.
                bool result = int.TryParse(App.enemyLog[ids[i] - 1, 0], out num);
                if (!result) {
                    text.text = string.Empty;
                    image.enabled = false;
                    image.sprite = null;
                    buttonDic[keys[i]].interactable = false;
                } else {

                    decimal damageValue = 0;
                    // A missing or non-numeric damage value in column 2 leaves damageValue at 0
                    // and falls into the no-damage branch.
                    decimal.TryParse(App.enemyLog[ids[i] - 1, 2], out damageValue);

                    if (damageValue == 0) {
                        // With no damage, the text is column 3 over column 1. While no enemy
                        // exists, a column 1 other than 被害なし is shown as 被害なし.
                        if (!App.isEnemyExist && App.enemyLog[ids[i] - 1, 1] != "被害なし") {
                            text.text = (App.enemyLog[ids[i] - 1, 3] + System.Environment.NewLine + "被害なし");
                        } else {
                            text.text = (App.enemyLog[ids[i] - 1, 3] +
                                System.Environment.NewLine + App.enemyLog[ids[i] - 1, 1]);
                        }
                    } else {
                        // Nonzero damage puts the App.Rep result under the column 3 text instead
                        // of column 1.
                        text.text = (App.enemyLog[ids[i] - 1, 3] +
                               System.Environment.NewLine + App.Rep("%0%", damageValue));
                    }

                    image.enabled = true;
                    image.sprite = Resources.Load<Sprite>(string.Format("Image/enemy/icon_enemy_{0}", (num + 1)));
                    buttonDic[keys[i]].interactable = true;
                }

            }
        }
    }
}
