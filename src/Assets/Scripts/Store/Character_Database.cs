/*
 * Fills charList in Awake with five characters whose ids run 0 to 4, then has shopItemsList read
 * their stats. The list holds these entries only after this Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character_Database : MonoBehaviour {
    public ShopItems_List shopItemsList;
    /// <summary>
    /// The list is public and serialized, so any entries saved in the Inspector stay ahead of the
    /// five added in Awake and would shift each id away from its index.
    /// </summary>
    public List<Character_Constructor> charList = new List<Character_Constructor>();


    void Awake(){


        // The arguments follow the constructor's order, and the trailing notes label each one for
        // this first entry.
        charList.Add( new Character_Constructor(    "Grapple Guy",   0,  //NAME, ID,
                                                    10f,                 //moving speed
                                                    9,                 //jump velocity
                                                    25,                //gravity
                                                    5,                //gravity multiplyer airborn
                                                    30,                //sling speed
                                                    500,              //coin price
                                                    25));             //diamond price 
        // Tut Bot has the highest jump, 18, and a diamond price of 0.
        charList.Add( new Character_Constructor(    "Tut Bot",   1, 
                                                    7,
                                                    18,
                                                    28,
                                                    6,
                                                    30,
                                                    500,
                                                    0));
        charList.Add( new Character_Constructor(    "Ryu",   2, 
                                                    11,
                                                    13, 
                                                    25,
                                                    5,
                                                    30,
                                                    2000,
                                                    100));
        charList.Add( new Character_Constructor(    "Igor",   3, 
                                                    9,
                                                    12, 
                                                    30,
                                                    8,
                                                    30,
                                                    2000,
                                                    100));
        // Moon Guy is priced far above the rest, at 200000 coins or 100000 diamonds, against 500
        // to 2000 coins for the others.
        charList.Add( new Character_Constructor(    "Moon Guy",   4, 
                                                    5,
                                                    14,
                                                    15,
                                                    5,
                                                    30,
                                                    200000,
                                                    100000));
        // Called last, once all five characters are in charList.
        shopItemsList.PopulateCharListStats();
    }

}
