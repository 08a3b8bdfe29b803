/*
 * Start works through vector math on three fixed points and prints each result. Update moves the
 * object along x at 2 units per second and records its speed per frame and per second.
 */
using UnityEngine;

public class TestVectors : MonoBehaviour
{
  public Vector3 A; 
  public Vector3 B;
  public Vector3 C;
  public Vector3 P;

  public float distFromA = 2f;

  
  Vector3 prePos;
  public Vector3 curSpeed;
  public Vector3 curSpeedSec;

  // Use this for initialization
  void Start () 
  {
    A = new Vector3( 10, 14, 0 );
    B = new Vector3( 4, 3, 0 );
    C = new Vector3( 12, 4, 0 );

    
    Vector3 tempVector = B - A;
    print("B - A = " + tempVector);

    Vector3 tempVectorNormalize = new Vector3( tempVector.x / tempVector.magnitude,
                                              tempVector.y / tempVector.magnitude,
                                              tempVector.z / tempVector.magnitude   );

    print("tempVectorNormalize: " + tempVectorNormalize);

    // P lies distFromA units from B toward A: 2 · (0.48, 0.88, 0) + B ≈ (4.96, 4.76, 0).
    P = distFromA * Vector3.Normalize(A-B) + B;

    print("P position = " + P);

    float side_c = Vector3.Distance(B, C);
    float side_b = Vector3.Distance(A, C);
    float side_a = Vector3.Distance(A, B);

    float cosA;
    float angleADegrees;

    // Law of cosines for the angle at A, opposite side B–C: (157 + 104 - 65) / (2·√157·√104) ≈
    // 0.767, about 39.9 degrees.
    cosA = side_a * side_a + side_b * side_b - side_c * side_c;

    cosA /= (2 * side_a * side_b);
    print("Vinkel A: " + cosA);

    angleADegrees = Mathf.Acos(cosA) * Mathf.Rad2Deg;
    print("Vinkel A grad: " + angleADegrees);
  }
	
  // Update is called once per frame
  void Update () 
  {
    prePos = transform.position;
    transform.position += new Vector3( 2f, 0f, 0f ) * Time.deltaTime;
    curSpeed = transform.position - prePos;

    curSpeedSec = curSpeed / Time.deltaTime;
  }

}
