/*
 * Drives the backdrop and the animated character on the chara child. Each frame it first checks
 * App.isEnemyExist: while an enemy exists, the character is hidden, the enemy background shows,
 * and nothing else runs. Otherwise it reloads sprites when App.stage changes, starts the tap
 * animation when App.isExpClock is raised, and steps the character through normal or tap frames.
 * status picks the set: 0 for normal, 1 for tap.
 */
using UnityEngine;
/// <summary>
/// タッチ制御
/// </summary>
public class TouchProd : MonoBehaviour {

    /// <summary>
    /// These are the seconds between frames in the normal cycle (animChangeTime) and the tap cycle
    /// (animTapChangeTime). tapAnimTime is how long status stays at 1 after a tap.
    /// </summary>
    public float animChangeTime;
    public float animTapChangeTime;
    public float tapAnimTime;

    private bool isEnemy;
    /// <summary>
    /// Starts at -1 so the first UpdateStage, run from Start, loads the sprites for the current stage.
    /// </summary>
    private int stage = -1;
    /// <summary>
    /// sr on this object shows the background; srChara on the chara child shows the character.
    /// </summary>
    private SpriteRenderer sr, srChara;
    /// <summary>
    /// animTimer counts the time since the last frame change; tapAnimTimer counts down the rest of
    /// the tap animation.
    /// </summary>
    public float animTimer, tapAnimTimer;
    /// <summary>
    /// animCnt is the index of the next frame to show. Both arrays share it, and it resets to 0 on
    /// a stage change or a new tap.
    /// </summary>
    public int animCnt;
    public int status;

    public Sprite[] normalSprite;
    public Sprite[] tapSprite;
    public Sprite bgSprite;

    /// <summary>
    /// There is one entry per stage, read at App.stage - 1. Each entry is a comma list ending in a
    /// comma, and UpdateStage drops the empty last piece, so each entry gives two sprites.
    /// </summary>
    private string[] normal = new string[]
    {
        "Image/chara/DQN0_1_1,Image/chara/DQN0_1_2,",
        "Image/chara/DQN1_1_1,Image/chara/DQN1_1_2,",
        "Image/chara/DQN2_1_1,Image/chara/DQN2_1_2,",
        "Image/chara/DQN3_1_1,Image/chara/DQN3_1_2,",
        "Image/chara/DQN4_1_1,Image/chara/DQN4_1_2,",
        "Image/chara/DQN5_1_1,Image/chara/DQN5_1_2,",
        "Image/chara/DQN6_1_1,Image/chara/DQN6_1_2,",
        "Image/chara/DQN7_1_1,Image/chara/DQN7_1_2,",
        "Image/chara/DQN8_1_1,Image/chara/DQN8_1_2,",
        "Image/chara/DQN9_1_1,Image/chara/DQN9_1_2,",
    };

    /// <summary>
    /// Same layout as normal and read the same way, but for the tap animation.
    /// </summary>
    private string[] taps = new string[]
    {
        "Image/chara/DQN0_1_1,Image/chara/DQN0_1_2,",
        "Image/chara/DQN1_1_1,Image/chara/DQN1_1_2,",
        "Image/chara/DQN2_1_1,Image/chara/DQN2_1_2,",
        "Image/chara/DQN3_1_1,Image/chara/DQN3_1_2,",
        "Image/chara/DQN4_1_1,Image/chara/DQN4_1_2,",
        "Image/chara/DQN5_1_1,Image/chara/DQN5_1_2,",
        "Image/chara/DQN6_1_1,Image/chara/DQN6_1_2,",
        "Image/chara/DQN7_1_1,Image/chara/DQN7_1_2,",
        "Image/chara/DQN8_1_1,Image/chara/DQN8_1_2,",
        "Image/chara/DQN9_1_1,Image/chara/DQN9_1_2,",
    };

    /// <summary>
    /// Stage backgrounds, also read at stage - 1. The enemy array below holds the matching
    /// backgrounds shown while an enemy exists.
    /// </summary>
    private string[] bg = new string[] {
        "Image/main_bg/eventCG_bg0",
        "Image/main_bg/eventCG_bg1",
        "Image/main_bg/eventCG_bg2",
        "Image/main_bg/eventCG_bg3",
        "Image/main_bg/eventCG_bg4",
        "Image/main_bg/eventCG_bg5",
        "Image/main_bg/eventCG_bg6",
        "Image/main_bg/eventCG_bg7",
        "Image/main_bg/eventCG_bg8",
        "Image/main_bg/eventCG_bg9",
    };

    private string[] enemy = new string[] {
        "Image/enemy_bg/enemyCG01",
        "Image/enemy_bg/enemyCG02",
        "Image/enemy_bg/enemyCG03",
        "Image/enemy_bg/enemyCG04",
        "Image/enemy_bg/enemyCG05",
        "Image/enemy_bg/enemyCG06",
        "Image/enemy_bg/enemyCG07",
        "Image/enemy_bg/enemyCG08",
        "Image/enemy_bg/enemyCG09",
        "Image/enemy_bg/enemyCG10",
    };

    /// <summary>
    /// 初期化
    /// </summary>
    private void Start()
    {
        this.sr = GetComponent<SpriteRenderer>();
        this.srChara = transform.FindDeep("chara").GetComponent<SpriteRenderer>();

        this.status = 0;
        this.animCnt = 0;
        this.isEnemy = false;
        this.UpdateStage();
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // This runs before the isEnemy test so that leaving the enemy state is noticed. While
        // isEnemy is true, the stage, tap and frame updates all wait.
        this.UpdateBackgroundWhenEnemy();
        if (!isEnemy) {
            this.UpdateStage();
            this.TouchedWhenAnimeStart();
            this.UpdateCharaImage();
        }
    }

    private void UpdateStage() {

        // Only a change of App.stage reloads anything. App.stage is 1-based and must be 1 through
        // 10 for these arrays.
        if (SylaRiaFramework.App.stage == this.stage) {
            return;
        }
        this.stage = SylaRiaFramework.App.stage;
        string[] split;

        split = this.normal[SylaRiaFramework.App.stage - 1].Split(','); // normalアニメ
        // Split leaves an empty last piece after the trailing comma, so the array is one shorter
        // than split, and two paths give two sprites.
        this.normalSprite = new Sprite[split.Length - 1];
        for (int i = 0; i < split.Length - 1; i++) {
            this.normalSprite[i] = Resources.Load<Sprite>(split[i]);
        }

        split = this.taps[SylaRiaFramework.App.stage - 1].Split(','); // タップアニメ
        this.tapSprite = new Sprite[split.Length - 1];
        for (int i = 0; i < split.Length - 1; i++) {
            this.tapSprite[i] = Resources.Load<Sprite>(split[i]);
        }

        // animCnt restarts at 0 so it stays within the new arrays.
        this.animCnt = 0;
        this.sr.sprite = Resources.Load<Sprite>(this.bg[this.stage - 1]);
    }

    /// <summary>
    /// 戦闘中であれば背景を戦闘バージョンに変更する
    /// </summary>
    private void UpdateBackgroundWhenEnemy() {
        // isEnemy mirrors the last App.isEnemyExist applied, so the sprites change only when that
        // value flips.
        if (SylaRiaFramework.App.isEnemyExist == this.isEnemy) {
            return;
        }

        this.isEnemy = SylaRiaFramework.App.isEnemyExist;
        if (this.isEnemy) {
            this.srChara.sprite = null;
            // Start has run UpdateStage, so stage is already set.
            this.sr.sprite = Resources.Load<Sprite>(this.enemy[this.stage - 1]);
        } else {
            // Leaving the enemy view restores the current normal frame and the stage background at
            // once, instead of waiting for the next frame change.
            this.srChara.sprite = this.normalSprite[this.animCnt];
            this.sr.sprite = Resources.Load<Sprite>(bg[this.stage -1]);
        }
    }

    /// <summary>
    /// アニメ開始時（タッチ）
    /// </summary>
    private void TouchedWhenAnimeStart()
    {

        // A new tap animation starts only when none is running. An App.isExpClock raised during a
        // running animation is cleared below without restarting it.
        if (SylaRiaFramework.App.isExpClock && this.tapAnimTimer <= 0f)
        {
            // 開始時
            this.status = 1;
            // The tap frames start from index 0.
            this.animCnt = 0;
            this.tapAnimTimer = this.tapAnimTime;

        }

        if (this.tapAnimTimer > 0f)
        {
            // The flag is consumed here, so one raise gives one tap animation.
            SylaRiaFramework.App.isExpClock = false;
            this.tapAnimTimer -= Time.deltaTime;
            if (this.tapAnimTimer <= 0f)
            {
                // When the countdown runs out, status returns to 0 and the normal frames resume
                // from the current animCnt.
                this.status = 0;
            }
        }
    }

    /// <summary>
    /// 画像更新
    /// </summary>
    private void UpdateCharaImage()
    {

        // The timer runs in both states and resets to 0 instead of subtracting, so any overshoot
        // is dropped. Example: with animChangeTime 0.5, the frame changes on the first frame after
        // more than 0.5 s.
        this.animTimer += Time.deltaTime;

        if (this.status == 0)
        {
            if (this.animTimer > this.animChangeTime)
            {
                this.animTimer = 0;
                // The sprite is set before animCnt advances, so animCnt names the next frame. With
                // two sprites the sequence runs 0, 1, 0, 1.
                this.srChara.sprite = this.normalSprite[this.animCnt];
                this.animCnt++;
                if (this.animCnt >= this.normalSprite.Length)
                {
                    this.animCnt = 0;
                }
            }

        }
        else
        {

            if (this.animTimer > this.animTapChangeTime)
            {
                this.animTimer = 0;
                // Both arrays hold two sprites, so switching status keeps animCnt in range.
                this.srChara.sprite = this.tapSprite[this.animCnt];
                this.animCnt++;
                if (this.animCnt >= this.tapSprite.Length)
                {
                    this.animCnt = 0;
                }
            }

        }

    }
}
