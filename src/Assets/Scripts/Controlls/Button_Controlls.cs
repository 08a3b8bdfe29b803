/*
 * Turns a touch on either of two 3D menu icons into opening the controls or achievements screen,
 * unless a menu is already active.
 */
using UnityEngine;

public class Button_Controlls : MonoBehaviour
{
    Ray ray;
    RaycastHit hit = new RaycastHit();
    public DeathMenu deathMenuRef;

    void Update()
    {
        // Every touch that begins this frame is tested, so two taps at once are both handled.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Construct a ray from the current pointer position
                ray = Camera.main.ScreenPointToRay(touch.position);
                // Only colliders within 20 units along the ray count, and the target is picked by
                // its GameObject name.
                if (Physics.Raycast(ray, out hit, 20))
                {
                    if (hit.transform.name == "Icon_Characters_256_POT"){
                        if(!GameMananger.menuActive){
                             deathMenuRef.ActivateControlsScreen();
                        }
                    }
                    else if (hit.transform.name == "Icon_Achievements_256_POT"){
                        if(!GameMananger.menuActive){
                            GameMananger.enteredAchievementsFromLive = true;
                            deathMenuRef.ActivateAchievementsScreen();
                        }
                    }
                }
            }
        }
    }

 
}
