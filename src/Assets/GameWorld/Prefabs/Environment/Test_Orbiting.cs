/*
 * Start places the object 3 units along x from targetObj, then orbits it around the target and
 * prints each position.
 */
using UnityEngine;

public class Test_Orbiting : MonoBehaviour
{
  public GameObject targetObj;
  // Use this for initialization
  void Start ()
  {
    transform.position = new Vector3( targetObj.transform.position.x + 3f,
                                       targetObj.transform.position.y,
                                       targetObj.transform.position.z);
    print("My Pos: " + transform.position);

    RotateAround();
  }


  void RotateAround()
  {
    float rot = 18;
    
    // Five steps of 18 degrees about the target's z axis turn the object 90 degrees in all.
    for (int i=1; i<6; i++)
    {
      transform.RotateAround(targetObj.transform.position
                             , Vector3.forward, rot );


      print("My Pos: " + transform.position);      
    }
  }
}
