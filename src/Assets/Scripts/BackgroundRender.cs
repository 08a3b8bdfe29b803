/*
 * Builds an endless scrolling scene from two pools of inactive pieces: three background slots
 * chained edge to edge and three foreground slots spaced by random gaps. Setup picks the first
 * pieces and starts bgUpdate, which recycles pieces that have fallen behind the camera into random
 * replacements at the front of each chain. moveEnvironment shifts both layers at speeds derived
 * from the camera's speed and scrolls the front fog. Each pool must hold at least three pieces
 * before Setup runs, or the index lookups throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BackgroundRender : MonoBehaviour
{
    /// <summary>
    /// Background piece placed last; its ExtendRight child's x is where the next recycled
    /// background piece starts, so the strip has no gaps.
    /// </summary>
    GameObject latestBgSpawn;
    //--------------------------------------------
	public List<GameObject> bgElementsList = new List<GameObject>();
	public List<GameObject> frontElementList = new List<GameObject>();
    public GameObject bgFog;
    public GameObject frontFog;
    /// <summary>
    /// Renderer of the fog clone made in Setup, not of the frontFog asset itself.
    /// </summary>
    MeshRenderer frontFogRend;
    float frontFogOffset;
    public float frontFogAutoOffsetSpeed;
    /// <summary>
    /// Grows by frontFogAutoOffsetSpeed per second, so the fog drifts even while the camera stands
    /// still.
    /// </summary>
    float frontFogAutoOffset;
    /*----------------------------------------*/
	//-----------------BG 1-------------------//
	/*----------------------------------------*/
    public FollowCam followCamRef;
	public GameObject curBG01;
	public GameObject curBG02;
	public GameObject curBG03;
    GameObject curFront01;
	GameObject curFront02;
	GameObject curFront03;
	public float bgSpeedOffset;
	public float bgStartOffsetX;
	public float bgSpawnOffsetMin;
	public float bgSpawnOffsetMax;
	public float bgDespawnOffsetX;
	public float frontSpeedOffset;
	public float frontSpawnOffsetMinX;
	public float frontSpawnOffsetMaxX;
	public float frontSpawnOffsetMinY;
	public float frontSpawnOffsetMaxY;
	public float frontStartSpawnOffsetMin;
	public float frontStartSpawnOffsetMax;
	public float frontDespawnOffsetX;
	public GameObject extendRight;

    public void Setup(){
		//CALLED TO SET LIST OF BG'S
        if(frontFog){
            // Instantiating the MeshRenderer component clones its whole GameObject and returns the
            // clone's renderer. Parenting it to the camera keeps the fog in view, 1.9 units ahead
            // on local z.
            frontFogRend = Instantiate(frontFog.gameObject.GetComponent<MeshRenderer>()) as MeshRenderer;
            frontFogRend.transform.parent = followCamRef.gameObject.transform;
            frontFogRend.transform.localPosition = new Vector3(0,0,1.9f);
            frontFogOffset = 0;
            frontFogAutoOffset = 0;
        }
		SetFirstElements();
        // StartCoroutine runs bgUpdate at once up to its first yield, so that first check still
        // uses the bgDespawnOffsetX from before the adjustment below.
        StartCoroutine(bgUpdate());
        // With character 4 selected, background pieces stay 10 units further behind the camera
        // before they are recycled.
        if(GameMananger.curSelectedChar == 4){
            bgDespawnOffsetX += 10;
        }
	}

    /// <summary>
    /// Runs one recycle pass, waits for the end of the frame and starts a fresh copy of itself, so
    /// it repeats every frame until the GameObject is deactivated or destroyed. The else-if chains
    /// recycle at most one background piece and one foreground piece per pass.
    /// </summary>
    IEnumerator bgUpdate(){
        //BG CHECK
            if(curBG01.transform.position.x < followCamRef.transform.position.x  - bgDespawnOffsetX){
			//Add to end of List
			bgElementsList.Add(curBG01);
			//Disable
			curBG01.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, bgElementsList.Count);
			curBG01= bgElementsList[r].gameObject;
			bgElementsList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curBG01.transform.position = new Vector3(latestBgSpawn.transform.FindChild("ExtendRight").gameObject.transform.position.x,
													 0,
                                                     transform.position.z);
            latestBgSpawn = curBG01;
            curBG01.gameObject.SetActive(true);
        }
        else if(curBG02.transform.position.x < followCamRef.transform.position.x  - bgDespawnOffsetX){
			//Add to end of List
			bgElementsList.Add(curBG02);
			//Disable
			curBG02.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, bgElementsList.Count);
			curBG02= bgElementsList[r].gameObject;
			bgElementsList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curBG02.transform.position = new Vector3(latestBgSpawn.transform.FindChild("ExtendRight").gameObject.transform.position.x,
                                                     0,
                                                     transform.position.z);
            latestBgSpawn = curBG02;
            curBG02.gameObject.SetActive(true);
        }


        else if(curBG03.transform.position.x < followCamRef.transform.position.x  - bgDespawnOffsetX){
			//Add to end of List
			bgElementsList.Add(curBG03);
			//Disable
			curBG03.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, bgElementsList.Count);
			curBG03= bgElementsList[r].gameObject;
			bgElementsList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curBG03.transform.position = new Vector3(latestBgSpawn.transform.FindChild("ExtendRight").gameObject.transform.position.x,
                                                     0,
                                                     transform.position.z);
            latestBgSpawn = curBG03;
            curBG03.gameObject.SetActive(true);
            
        }
        /*-----------------------------------------------*/
        //FRONT CHECK

        if(curFront01.transform.position.x < followCamRef.transform.position.x  - frontDespawnOffsetX){
			//Add to end of List
			frontElementList.Add(curFront01);
			//Disable
			curFront01.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, frontElementList.Count);
			curFront01= frontElementList[r].gameObject;
			frontElementList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curFront01.transform.position = new Vector3(curFront03.transform.position.x + SetRandomOffsetFrontX(),
														SetRandomOffsetFrontY(),
														posOffsetZ);
            curFront01.gameObject.SetActive(true);
            
        }
        else if(curFront02.transform.position.x < followCamRef.transform.position.x  - frontDespawnOffsetX){
			//Add to end of List
			frontElementList.Add(curFront02);
			//Disable
			curFront02.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, frontElementList.Count);
			curFront02= frontElementList[r].gameObject;
			frontElementList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curFront02.transform.position = new Vector3(  curFront01.transform.position.x + SetRandomOffsetFrontX(),
														SetRandomOffsetFrontY(),
														posOffsetZ);
            curFront02.gameObject.SetActive(true);
			
        }
        else if(curFront03.transform.position.x < followCamRef.transform.position.x  - frontDespawnOffsetX){
			//Add to end of List
			frontElementList.Add(curFront03);
			//Disable
			curFront03.SetActive(false);
			//Randomly Choose a new Object for Curent Position
			int r = Random.Range(0, frontElementList.Count);
			curFront03= frontElementList[r].gameObject;
			frontElementList.RemoveAt(r);
			//Update Current Position Refererence to new Element
			curFront03.transform.position = new Vector3(  curFront02.transform.position.x + SetRandomOffsetFrontX(),
														SetRandomOffsetFrontY(),
														posOffsetZ);
            curFront03.gameObject.SetActive(true);
            
  
		}


        bgLateUpdate();
        yield return new WaitForEndOfFrame();
        StartCoroutine(bgUpdate());
    }


void Update(){
    //SET BACKGROUND MOVEMNET IN STARTUPDATE SCRIPT
}

/// <summary>
/// Does nothing until SetFirstElements has filled curBG03. Background pieces move +x at
/// camSpeedRead / bgSpeedOffset units per second, and foreground pieces move −x at camSpeedRead /
/// frontSpeedOffset; camSpeedRead 10 with bgSpeedOffset 4 gives 2.5. Both divisors must be
/// non-zero.
/// </summary>
public void moveEnvironment(){
    if(curBG03){
        float backgroundMove = followCamRef.camSpeedRead / bgSpeedOffset;
        curBG01.transform.position += new Vector3(backgroundMove, 0f , 0f) * Time.deltaTime;
        curBG02.transform.position += new Vector3(backgroundMove, 0f , 0f) * Time.deltaTime;
        curBG03.transform.position += new Vector3(backgroundMove, 0f , 0f) * Time.deltaTime;

        float frontMove = followCamRef.camSpeedRead / frontSpeedOffset;
        curFront01.transform.position -= new Vector3(frontMove, 0f , 0f) * Time.deltaTime;
        curFront02.transform.position -= new Vector3(frontMove, 0f , 0f) * Time.deltaTime;
        curFront03.transform.position -= new Vector3(frontMove, 0f , 0f) * Time.deltaTime;

        if(frontFog){
            frontFogAutoOffset += frontFogAutoOffsetSpeed * Time.deltaTime;
            // The offset is camera x / 20 plus the drift, so camera x 40 with drift 0.3 gives 2.3.
            // Reading .material gives this renderer its own material instance.
            frontFogOffset = followCamRef.transform.position.x / 20 + frontFogAutoOffset;
            frontFogRend.material.mainTextureOffset = new Vector2(frontFogOffset, 0f);
        }
    }
}
	void bgLateUpdate(){
    }

	/*-----RANDOM BACKGROUND CHOOSER------*/
void SetFirstElements(){
		//BACKGROUND
		int r = Random.Range(0, bgElementsList.Count);
		curBG01 = bgElementsList[r];
		bgElementsList.RemoveAt(r);
		curBG01.SetActive(true);
		// The first background piece starts bgStartOffsetX left of this object; the next two butt
		// onto the previous piece's ExtendRight child.
		curBG01.transform.position = new Vector3(	transform.position.x - bgStartOffsetX,
													0,
                                                    transform.position.z);
		
		int r1 = Random.Range(0, bgElementsList.Count);
        curBG02 = bgElementsList[r1];
        bgElementsList.RemoveAt(r1);
        curBG02.SetActive(true);
        curBG02.transform.position = new Vector3(curBG01.transform.FindChild("ExtendRight").gameObject.transform.position.x,
                                                 0,
                                                 transform.position.z);

        int r2 = Random.Range(0, bgElementsList.Count);
        curBG03 = bgElementsList[r2];
        bgElementsList.RemoveAt(r2);
        curBG03.SetActive(true);
        curBG03.transform.position = new Vector3(curBG02.transform.FindChild("ExtendRight").gameObject.transform.position.x,
                                                 0,
                                                 transform.position.z);
        // Marks the third piece as the chain end, so the first recycled piece attaches after it.
        latestBgSpawn = curBG03;
        //FRONT
        int _r = Random.Range(0, frontElementList.Count);
        curFront01 = frontElementList[_r];
        frontElementList.RemoveAt(_r);
        curFront01.SetActive(true);
        // The first foreground piece lands a random distance ahead of the camera; the two after it
        // follow at random X gaps, all at y 0.
        float spawnOffset = Random.Range(frontStartSpawnOffsetMin, frontStartSpawnOffsetMax);
        curFront01.transform.position = new Vector3(followCamRef.transform.position.x + spawnOffset ,
													0,
													 posOffsetZ);

        int _r2 = Random.Range(0, frontElementList.Count);
        curFront02 = frontElementList[_r2];
        frontElementList.RemoveAt(_r2);
        curFront02.SetActive(true);
        curFront02.transform.position = new Vector3(curFront01.transform.position.x + SetRandomOffsetFrontX(),
        												0,
                                                        posOffsetZ);

        int _r3 = Random.Range(0, frontElementList.Count);
        curFront03 = frontElementList[_r3];
        frontElementList.RemoveAt(_r3);
        curFront03.SetActive(true);
        curFront03.transform.position = new Vector3(curFront02.transform.position.x + SetRandomOffsetFrontX(),
        												0,
                                                        posOffsetZ);
        if(bgFog){
            // The background fog clone sits one unit nearer on z than this object and moves with
            // the camera as its child.
            GameObject bgFog_New = Instantiate(bgFog, transform.position, Quaternion.identity) as GameObject;
            bgFog_New.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
            bgFog_New.transform.parent = followCamRef.transform;
        }
	}


	float SetRandomOffsetBG(){
		//CALLED TO SET THE RANDOM OFFSET OF BG
		float r = Random.Range(bgSpawnOffsetMin, bgSpawnOffsetMax);
		return r;
	}

	float SetRandomOffsetFrontX(){
		//CALLED TO SET THE RANDOM OFFSET OF FRONT
		float r = Random.Range(frontSpawnOffsetMinX, frontSpawnOffsetMaxX);
		return r;
	}
	float SetRandomOffsetFrontY(){
		//CALLED TO SET THE RANDOM OFFSET OF FRONT
		float r = Random.Range(frontSpawnOffsetMinY, frontSpawnOffsetMaxY);
		return r;
    }
    float posOffsetZ = -5;
}
