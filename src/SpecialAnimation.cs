/*
 * Plays the effect_1 animator state while App.isEffectAnim is true and the Stop state while it is
 * false. Start applies the flag once, and Update calls Play again only after the flag changes, so
 * a running state is not restarted every frame.
 */
using UnityEngine;
using SylaRiaFramework;

/// <summary>
///特別枠 demo用
/// </summary>
public class SpecialAnimation : MonoBehaviour {

    private bool isAnim;
    private Animator animator;

    /// <summary>
    /// 初期化
    /// </summary>
    private void Start() {

        animator = GetComponent<Animator>();

        this.isAnim = SylaRiaFramework.App.isEffectAnim;
        this.UpdateAnim();
    }
    
    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update() {
        if (this.isAnim == SylaRiaFramework.App.isEffectAnim) {
            return;
        }
        this.isAnim = SylaRiaFramework.App.isEffectAnim;
        this.UpdateAnim();
    }

    /// <summary>
    /// アニメーション更新
    /// </summary>
    private void UpdateAnim() {
        if (this.isAnim) {
            animator.Play("effect_1");
        } else {
            animator.Play("Stop");
        }
    }
}
