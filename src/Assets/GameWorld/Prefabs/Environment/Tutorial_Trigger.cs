/*
 * Handles trigger entries for the tutorial. Named boxes count hits and call a controller action.
 * Platform triggers advance a guide index that picks the next guide prompt while the game waits
 * for the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial_Trigger : MonoBehaviour
{
  public Tutorial_Controller tutControlRef;

  TutorialReleaseBox releaseRef;

  GameObject curCol;

  int tutGuideIndex;


  // Use this for initialization
  void Start ()
  {
    tutGuideIndex = 0;
  }
  //Detect collisions between the Collider and other colliders
  void OnTriggerEnter(Collider col)
  {
    switch (col.transform.name) 
    {
      case "ReleaseBox":
        releaseRef = col.gameObject.GetComponent<TutorialReleaseBox>();
        releaseRef.SetCurHits();
        
        // The equality test fires the action only on the hit that brings curHits to maxHits, not
        // on later hits.
        if (releaseRef.curHits == releaseRef.maxHits) 
        {
          tutControlRef.Release();
        }
        break;

      // Jump fires on every entry, with no hit counting.
      case "JumpBox":
        tutControlRef.Jump();
        break;

      case "ShootBox":
        releaseRef = col.gameObject.GetComponent<TutorialReleaseBox>();
        releaseRef.SetCurHits();
        
        if (releaseRef.curHits == releaseRef.maxHits) 
        {
          tutControlRef.Shoot();
        }
        break;

      case "GravityIncreaseBox":
        releaseRef = col.gameObject.GetComponent<TutorialReleaseBox>();
        releaseRef.SetCurHits();

        if (releaseRef.curHits == releaseRef.maxHits) 
        {
          tutControlRef.GravityIncrease();
        }
        break;

      case "GravityNormalBox":
        releaseRef = col.gameObject.GetComponent<TutorialReleaseBox>();
        releaseRef.SetCurHits();
        
        if (releaseRef.curHits == releaseRef.maxHits) 
        {
          tutControlRef.GravityNormal();
        }
        break;
    }

    // PlatformTrigger collision
    if ( col.transform.tag == "PlatformTrigger" )
    {
      curCol = col.gameObject;
      PlatformTrigger();
    }
  }

  

  void PlatformTrigger()
  {
    // All triggers but the start trigger should pause tutorial and give next tut request
    if ( curCol.gameObject.transform.name != "PlatformTrigger_Start")
    {
      // Without tutWaitForPlayer set, the trigger neither clears the flags nor advances the index.
      if ( GameMananger.tutWaitForPlayer)
      {
        GameMananger.menuActive = false;
        GameMananger.camOnTutBot = false;
        GameMananger.playerJustTapped = false;
        
        // Each qualifying trigger moves the index one step: 1 and 3 show run, 2 shows shoot, 4
        // shows jump, and from 5 on nothing is shown.
        tutGuideIndex++;
        
        switch (tutGuideIndex)
        {
          case 1:
            tutControlRef.deathMenuRef.tutGuideRef.ShowRun();
            break;

          case 2:
            tutControlRef.deathMenuRef.tutGuideRef.ShowShoot();
            break;

          case 3:
            tutControlRef.deathMenuRef.tutGuideRef.ShowRun();
            break;

          case 4:
            tutControlRef.deathMenuRef.tutGuideRef.ShowJump();
            break;
        }
      }
    }
  }
  
}
