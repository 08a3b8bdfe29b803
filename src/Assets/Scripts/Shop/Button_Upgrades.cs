/*
 * On Awake, fills in this shop button's name, coin price, diamond price and level requirement from
 * its upgradeType and tier.
 */
using UnityEngine;

public class Button_Upgrades : MonoBehaviour
{
    //BEGG SHOP INFO
    public int upgradeType;
    public int tier; //1, 2, 3.... currently 3 tiers per upgrade
    public int id;
    public string upgradeInfo;
    public string upgradeName;
    [HideInInspector]public float price;
    [HideInInspector]public float diamondPrice;
    [HideInInspector] public int levelRequirement;

    void Awake(){
        if(upgradeType == 1){
            // Tier is 1-based, so tier 1 reads index 0; tier must lie between 1 and the array
            // length. Types other than 1–3 leave price unchanged.
            price = GameMananger.luckyStrikePrice[tier-1];
            upgradeName = "Lucky Strike";
        }	
        else if(upgradeType == 2){
            price = GameMananger.cathEmAllUpgradePrice[tier-1];
            upgradeName = "Catch 'Em All";
        }	
        else if(upgradeType == 3){
            price = GameMananger.boostersUpgradePrice[tier-1];
            upgradeName = "Super Shiny";
        }
        // A price of 1000 gives 50 diamonds.
        diamondPrice = price / 20;
        if(tier == 1){
            levelRequirement = 5;
        }
        else if(tier == 2){
            levelRequirement = 10;
        }
        else if(tier == 3){
            levelRequirement = 15;
        }
    }
	
}
