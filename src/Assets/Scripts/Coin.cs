/*
 * Pooled pickup: SpawnCoin resets a coin and its value, and the CoinPickup coroutine credits it
 * once with any upgrade bonuses, then hides it after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public Animator anim;
    public Animator textAnim;
    public TextMesh myTextMesh;
    public bool coinPickedUp;
    public float coinValue;

    public AudioSource audioSource;
    public AudioClip coinPickupSound;
    public float coinPickupSoundVolume;

    public void SpawnCoin(float myCoinValue){
        //CALLED TO SET/RESET COINS STATS WHEN IT APPEARS
        coinPickedUp = false;
        anim.SetBool("Pickup", false);
        this.transform.position = new Vector3(0,0,0);
        coinValue = myCoinValue;
        myTextMesh.gameObject.SetActive(false);
    }


	public IEnumerator CoinPickup(){
		//PLAYS ANIMATION WHEN PLAYER PICKS UP THE COIN.
		//THEN ADDS THE 'SCORE' 
		
        anim.SetBool("Pickup", true);
        // This flag keeps repeat triggers during the one-second wait from paying twice.
        if(coinPickedUp == false){
            if(GameMananger.sounds){
                audioSource.PlayOneShot(coinPickupSound, coinPickupSoundVolume);   
            }
            if(GameMananger.catchEmAll > 0){
                GameMananger.curCatchEmAllCount -= 1;
                // Every catchEmAllEffect[level]-th coin is multiplied by the number of characters
                // owned, e.g. 10 × 3 = 30, and then the countdown restarts.
                if(GameMananger.curCatchEmAllCount == 0){
                    coinValue *= GameMananger.charactersOwned;
                    GameMananger.curCatchEmAllCount = GameMananger.catchEmAllEffect[GameMananger.catchEmAll];
                Debug.Log("CATCH EM ALL VALUE: " + coinValue);
                Debug.Log("CHARACTERS: " + GameMananger.charactersOwned);
                }
            }
            if(GameMananger.luckyStrike > 0){
                // Integer Range excludes 100, so rand is 0–99 and an effect of 20 doubles the coin
                // on 21 of 100 rolls. It stacks after catch 'em all, turning 30 into 60.
                int rand = Random.Range(0, 100);
                if(rand <= GameMananger.luckyStrikeEffect[GameMananger.luckyStrike]){
                    coinValue *= 2;
                }
            }
            // The bonuses change coinValue itself, so the totals and the shown text use the
            // boosted amount until SpawnCoin resets it.
            GameMananger.curCash += coinValue;
            GameMananger.curCoinsPickedUp += 1;
            GameMananger.curCashPickedUp += coinValue;
            coinPickedUp = true;             
            myTextMesh.gameObject.SetActive(true);
            myTextMesh.text = "+" + coinValue.ToString("F0");
        

        }
        
        yield return new WaitForSeconds(1);
        this.gameObject.SetActive(false);
    }
}
