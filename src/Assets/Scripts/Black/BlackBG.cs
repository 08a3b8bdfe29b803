/*
 * While blackActive is set, overwrites blackSprite's alpha with blackOpacity every frame and keeps
 * its RGB.
 */
using UnityEngine;

public class BlackBG : MonoBehaviour
{
    public bool blackActive;
    public SpriteRenderer blackSprite;
    public float blackOpacity;

    void Update(){
        if(blackActive){
            blackSprite.color = new Color(blackSprite.color.r, blackSprite.color.g, blackSprite.color.b, blackOpacity);
        }
    }
}
