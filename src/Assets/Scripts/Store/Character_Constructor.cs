/*
 * Holds one character's movement stats and prices. [Serializable] lets Unity show and save it
 * inside lists such as Character_Database.charList.
 */
using UnityEngine;

[System.Serializable]
public class Character_Constructor {

    public string charName;
    public int charId;
    public float charMoveSpeed;
    public float charJump;
    public float charGravity;
    public float charGravityMultiplyer;
    public float charSlingSpeed;
    public float charCoinPrice;
    public float charDiamondPrice;

    //Constructor
    public Character_Constructor(string myName, int myId, float myMoveSpeed, float myJump,
                                float myGravity, float myGravityMultiplyer, float mySlingSpeed,
                                float myCoinPrice, float myDiamondPrice)
    {
        // Each argument is copied into the field of the same meaning, in declaration order.
        charName = myName;
        charId = myId;
        charMoveSpeed = myMoveSpeed;
        charJump = myJump;
        charGravity  = myGravity;
        charGravityMultiplyer = myGravityMultiplyer;
        charSlingSpeed = mySlingSpeed;
        charCoinPrice = myCoinPrice;
        charDiamondPrice = myDiamondPrice;
    }

}
