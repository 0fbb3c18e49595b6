/*
 * Runs a one-time tutorial as a chain of numbered steps kept in user data: step n counts as
 * reached once key "T{n}S" is set, and "T{n}G" records that its popup and arrow were shown. Each
 * frame after loading ends, Update initialises once, then TutorialPresenceEnemy checks the steps
 * from 19 down. For the highest reached step whose game condition holds, it sets the next step's
 * flag and stops, so at most one step advances per frame. Some steps also set or clear "enable_*"
 * keys. When step 19's condition holds, tutorial_complete is saved and the next frame destroys the
 * controller.
 */
using UnityEngine;
using System.Globalization;
using SylaRiaFramework;

public class TutorialController : MonoBehaviour {
    /// <summary>
    /// The arrow currently shown; TutorialArrow destroys it and creates a new one for each step.
    /// </summary>
    GameObject arrow;

    // プロダクションがいくつでチュートリアルを終了するか
    public decimal prodForTutorialComplete = 20;

    // チュートリアル: ショップのブースト購入後に必要なタップゲージ量
    public decimal tapGageAfterShopBoost = 30;

    // プロダクションがいくつを超えたら2体目の敵が出現するか
    public decimal prodForAppear2thEnemy = 15;

    // チュートリアル: ソーシャル拡散ブースト購入後に必要なタップゲージ量
    public decimal tapGageAfterSocialSpreadBoost = 10;

    /// <summary>
    /// Production that step 4 needs before the first enemy is brought in at step 5.
    /// </summary>
    public decimal prodForAppear1thEnemy = 10;
    /// <summary>
    /// Tap gauge that step 2 needs to reach step 3; the enemy sequence compares it with &gt;=, the
    /// no-enemy sequence with &gt;.
    /// </summary>
    public decimal tapGageFirstTime = 10;

    // 矢印の位置 (x,y,z,回転)
    private string[] arrow_pos = {
        "305,-900,-10.2,0",
        "305,-900,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "296,-180,-10.2,0",
        "296,-411,-10.2,0",
        "619,-147,-10.0,0",
        "305,-758,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "296,-411,-10.2,0",
        "296,-411,-10.2,0",
        "594,-769,-10.2,0",
        "320,-503,0,0",
        "305,-758,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "150,-873,-10.2,0",
    };

    // 矢印の位置 (x,y,z,回転) 敵出現版
    private string[] arrow_pos_enemy = {
        "305,-758,-10.2,0",
        "305,-758,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "296,-180,-10.2,0",
        "296,-411,-10.2,0",
        "619,-147,-10.0,0",
        "305,-758,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "296,-411,-10.2,0",
        "296,-411,-10.2,0",
        "594,-769,-10.2,0",
        "460,-503,0,0",
        "305,-758,-10.2,0",
        "1700,-2381,-10.2,0",
        "1419,-2769,-10.2,0",
        "150,-873,-10.2,0",
        "150,-873,-10.2,0",
    };


    /// <summary>
    /// Seconds left before the timed steps 5 and 12 may fire; set by steps 4 and 11.
    /// </summary>
    private float timer = 0;

    /// <summary>
    /// Skips whole frames while a loading animation plays, so initialisation and step checks wait
    /// for it to end.
    /// </summary>
    void Update() {
        if (App.isLoadingAnim) {
            return;
        }

        Init();

        // Catches the frame after step 19 saved tutorial_complete, as well as a tutorial finished
        // in an earlier session.
        if (User.IsUserData("tutorial_complete")) {
            Destroy(gameObject);
            return;
        }

        // Counts down only while positive; it may end slightly below zero, which the <= 0 checks
        // accept.
        if (timer > 0) {
            timer -= Time.deltaTime;
        }

        TutorialPresenceEnemy();
    }

    private bool isInit = false;
    /// <summary>
    /// Runs once per instance; when the tutorial is unfinished it wipes every step flag and unlock
    /// key, so the tutorial restarts from step 1, and places the arrow at entry 0.
    /// </summary>
    private void Init() {
        if (isInit) {
            return;
        }
        if (User.IsUserData("tutorial_complete")) {
            Destroy(gameObject);
            return;
        }

        // チュートリアル開始時に進行データを初期化
        for (var i=1; i<=19; i++) {
            User.DeleteData("T" + i + "S");
            User.DeleteData("T" + i + "G");
        }
        User.DeleteData("enable_sns_boost");
        User.DeleteData("enable_enemy_touch");
        User.DeleteData("enable_shop_boost");
        User.DeleteData("enable_exp_touch");

        TutorialArrow(0);
        isInit = true;

    }

    // 敵の出現を含む通常版
    private void TutorialPresenceEnemy() {
        if (TutorialTrigger(19) && App.prod >= prodForTutorialComplete) {
            User.SetData("tutorial_complete", 1);
            // Writes the current stage to PlayerPrefs and saves both stores before the object is
            // destroyed on the next frame.
            PlayerPrefs.SetInt("stage", App.stage);
            PlayerPrefs.Save();
            User.Save();
            return;
        }
        if (TutorialTrigger(18) && App.sceneName == "HomeScene") {
            User.SetData("enable_exp_touch", 1);
            User.SetData("T19S", 1);
            // ====19:終了====
            return;
        }
        // tapGage is cast to decimal to compare with the decimal threshold; with the default 30, a
        // gauge of exactly 30 already passes.
        if (TutorialTrigger(17) && (decimal)App.tapGage >= tapGageAfterShopBoost) {
            User.SetData("T18S", 1);

            return;
        }
        if (TutorialTrigger(16) && App.sceneName == "TapScene") {
            User.SetData("T17S", 1);

            return;
        }
        if (TutorialTrigger(15) && App.boostTimer > 0) {
            User.SetData("T16S", 1);

            return;
        }
        // nowWindowObj is null-checked first because no window may be open.
        if (TutorialTrigger(14) && App.nowWindowObj != null && App.nowWindowObj.name == "WindowShop") {
            User.SetData("T15S", 1);

            return;
        }
        if (TutorialTrigger(13) && App.isEnemyExist == false) {
            User.SetData("T14S", 1);
            // ショップのブースト解除
            User.SetData("enable_shop_boost", 1);
            User.DeleteData("enable_exp_touch");
            return;
        }
        // Fires once the 0.1 s timer started by step 11 has run out, and sets enemyAppearCheckCnt
        // back to 0.
        if (TutorialTrigger(12) && timer <= 0) {
            User.SetData("T13S", 1);
            App.enemyAppearCheckCnt = 0;
            return;
        }
        // Needs production of at least prodForAppear2thEnemy (15 by default) and an expired timer;
        // the 0.1 s timer started here holds step 12 back by at least one more frame.
        if (TutorialTrigger(11) && App.prod >= prodForAppear2thEnemy && timer <= 0) {
            User.SetData("T12S", 1);
            App.enemyAppearCheckCnt = 1001;
            timer = 0.1f;

            return;
        }
        if (TutorialTrigger(10) && App.sceneName == "HomeScene") {
            User.SetData("T11S", 1);
            User.SetData("enable_exp_touch", 1);

            return;
        }
        // Strict > here: with the default 10 the gauge must exceed 10, unlike the >= used at steps
        // 2 and 17.
        if (TutorialTrigger(9) && (decimal)App.tapGage > tapGageAfterSocialSpreadBoost) {
            User.SetData("T10S", 1);

            return;
        }
        if (TutorialTrigger(8) && App.sceneName == "TapScene") {
            User.SetData("T9S", 1);

            return;
        }
        if (TutorialTrigger(7) && App.socialSpreadTimer > 0) {
            User.SetData("T8S", 1);

            return;
        }
        // Advances only when no enemy is present; the SNS boost is unlocked and exp touch locked
        // again for the next part.
        if (TutorialTrigger(6) && App.isEnemyExist == false) {
            User.SetData("T7S", 1);
            User.SetData("enable_sns_boost", 1);
            User.DeleteData("enable_exp_touch");
            return;
        }
        // Waits for the two-second timer from step 4 to run out, then also unlocks enemy touch.
        if (TutorialTrigger(5) && timer <= 0) {
            User.SetData("T6S", 1);
            User.SetData("enable_enemy_touch", 1);
            App.enemyAppearCheckCnt = 0;
            return;
        }
        if (TutorialTrigger(4) && App.prod >= prodForAppear1thEnemy && timer <= 0) {
            User.SetData("T5S", 1);
            App.enemyAppearCheckCnt = 1001;
            timer = 2;
            return;
        }
        if (TutorialTrigger(3) && App.sceneName == "HomeScene") {
            User.SetData("T4S", 1);
            User.SetData("enable_exp_touch", 1);

            return;
        }
        if (TutorialTrigger(2) && (decimal)App.tapGage >= tapGageFirstTime) {
            User.SetData("T3S", 1);

            return;
        }
        if (TutorialTrigger(1) && App.sceneName == "TapScene") {
            User.SetData("T2S", 1);

            return;
        }
        // Reached whenever no branch returns, including in StoryModeScene, where every trigger is
        // false.
        User.SetData("T1S", 1);
    }

    // 敵が出現しない版
    private void TutorialNoneEnemy() {
        if (TutorialTrigger(19) && App.prod >= prodForTutorialComplete) {
            User.SetData("tutorial_complete", 1);
            PlayerPrefs.SetInt("stage", App.stage);
            PlayerPrefs.Save();
            User.Save();
            return;
        }
        if (TutorialTrigger(18) && App.sceneName == "HomeScene") {
            User.SetData("enable_exp_touch", 1);
            User.SetData("T19S", 1);
            // ====19:終了====
            return;
        }
        if (TutorialTrigger(17) && (decimal)App.tapGage >= tapGageAfterShopBoost) {
            User.SetData("T18S", 1);

            return;
        }
        if (TutorialTrigger(16) && App.sceneName == "TapScene") {
            User.SetData("T17S", 1);

            return;
        }
        if (TutorialTrigger(15) && App.boostTimer > 0) {
            User.SetData("T16S", 1);

            return;
        }
        if (TutorialTrigger(14) && App.nowWindowObj != null && App.nowWindowObj.name == "WindowShop") {
            User.SetData("T15S", 1);

            return;
        }
        if (TutorialTrigger(13) && App.isEnemyExist == false) {
            User.SetData("T14S", 1);
            // ショップのブースト解除
            User.SetData("enable_shop_boost", 1);
            User.DeleteData("enable_exp_touch");
            return;
        }
        if (TutorialTrigger(11) && App.prod >= prodForAppear2thEnemy) {
            User.SetData("T13S", 1);
            return;
        }
        if (TutorialTrigger(10) && App.sceneName == "HomeScene") {
            User.SetData("T11S", 1);
            User.SetData("enable_exp_touch", 1);

            return;
        }
        if (TutorialTrigger(9) && (decimal)App.tapGage > tapGageAfterSocialSpreadBoost) {
            User.SetData("T10S", 1);

            return;
        }
        if (TutorialTrigger(8) && App.sceneName == "TapScene") {
            User.SetData("T9S", 1);

            return;
        }
        if (TutorialTrigger(7) && App.socialSpreadTimer > 0) {
            User.SetData("T8S", 1);

            return;
        }
        if (TutorialTrigger(6) && App.isEnemyExist == false) {
            User.SetData("T7S", 1);
            User.SetData("enable_sns_boost", 1);
            User.DeleteData("enable_exp_touch");

            return;
        }
        if (TutorialTrigger(4) && App.prod >= prodForAppear1thEnemy) {
            User.SetData("T6S", 1);
            return;
        }
        if (TutorialTrigger(3) && App.sceneName == "HomeScene") {
            User.SetData("T4S", 1);
            User.SetData("enable_exp_touch", 1);

            return;
        }
        if (TutorialTrigger(2) && (decimal)App.tapGage > tapGageFirstTime) {
            User.SetData("T3S", 1);

            return;
        }
        if (TutorialTrigger(1) && App.sceneName == "TapScene") {
            User.SetData("T2S", 1);

            return;
        }

        User.SetData("T1S", 1);
    }

    /// <summary>
    /// Returns whether step n has been reached. The first time it sees T{n}S without T{n}G, it
    /// logs, sets T{n}G so this happens only once, opens popup "tutorial_n" and moves the arrow to
    /// entry n. In story mode it returns false before any of this, so no step counts as reached
    /// there.
    /// </summary>
    private bool TutorialTrigger(int n) {
        // ストーリーモードの時はチュートリアルを無視
        if (App.sceneName == "StoryModeScene") {
            return false;
        }

        var res = User.IsUserData("T" + n + "S");
        if (res && User.IsUserData("T" + n + "G") == false) {

            Debug.LogWarning("tutorial_" + n + " complete!!");
            User.SetData("T" + n + "G", 1);
            var pop = Util.CreateSimplePop("tutorial_" + n);
            if (pop != null) {
                // Places the popup at the current scene's camera position, looked up by scene
                // name, moved 15 along z.
                pop.transform.position = CameraUtility.instance.scenePos[App.sceneName] + new Vector3(0, 0, 15);
            }
            TutorialArrow(n);
        }
        return res;
    }

    /// <summary>
    /// Replaces the previous arrow instead of moving it, so a controller keeps one arrow at a time;
    /// n is the step number, and 0 is the start position.
    /// </summary>
    private void TutorialArrow(int n) {
        Destroy(arrow);
        arrow = Util.CreateGameObject("Prefab/tutorial_arrow", "tutorial_arrow", transform);
        // Only the enemy table is read, for both sequences; for example, entry 2 gives position
        // (1700, -2381, -10.2) with no rotation.
        var pos = arrow_pos_enemy[n].Split(",".ToCharArray());
        // Parses with the invariant culture, not the device's; each entry must hold exactly four
        // comma-separated numbers x, y, z and rotation in degrees.
        var x = float.Parse(pos[0], CultureInfo.InvariantCulture);
        var y = float.Parse(pos[1], CultureInfo.InvariantCulture);
        var z = float.Parse(pos[2], CultureInfo.InvariantCulture);
        var rot = float.Parse(pos[3], CultureInfo.InvariantCulture);
        arrow.transform.position = new Vector3(x, y, z);
        // Rotates about the z axis by the fourth value, in degrees.
        arrow.transform.Rotate(new Vector3(0, 0, 1), rot);
    }
}
