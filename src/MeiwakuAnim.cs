/*
 * Shows a sprite that fades from opaque to clear over time seconds and then destroys its
 * GameObject, while the horizontal scale jitters between 0.8 and 1.2 each frame.
 */
using UnityEngine;

public class MeiwakuAnim : MonoBehaviour
{
    
    private SpriteRenderer sr;
    private float timer;
    private bool isInit;

    private float time = 1f;

    private void Init(Sprite sp)
    {
     
        this.sr = this.GetComponent<SpriteRenderer>();
        this.sr.sprite = sp;
        this.isInit = true;

        Destroy(this.gameObject, this.time);
    }

	private void Update ()
	{
	    this.timer += Time.deltaTime;
        if (this.timer > this.time)
        {
            Destroy(this.gameObject);
        }

        this.transform.localScale = new Vector3(Random.Range(0.8f, 1.2f), 1f, 1f);

        if (!this.isInit)
        {
            return;
        }

	    // Alpha falls linearly from 1 to 0, so with time 1 and timer 0.25 it is 0.75.
	    this.sr.color = new Color(1, 1, 1, (this.time - this.timer)/ this.time);


	}
}
