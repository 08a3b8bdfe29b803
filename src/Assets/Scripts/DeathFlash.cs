/*
 * Copies opacity into a white sprite's alpha every frame; FlashNow fires the animator's FlashNow
 * trigger and deactivates this object half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathFlash : MonoBehaviour
{
    public Animator anim;
    public SpriteRenderer whiteSprite;
    public float opacity;

    void Update()
    {
        whiteSprite.color = new Color(1, 1, 1, opacity);

    }

    public void FlashNow()
    {
        anim.SetTrigger("FlashNow");

        Invoke("TurnOffObject", 0.5f);
    }

    void TurnOffObject()
    {
        this.gameObject.SetActive(false);
    }

}
