/*
 * Retires level objects that have fallen far enough behind the player when not in tutorial mode,
 * with the action chosen by the myType set on each object. Platforms are queued back into the
 * spawner's activePlatformList and re-arm their trigger, hooks are released through the spawner by
 * id, and start platforms are only deactivated.
 */
using UnityEngine;

public class DeSpawner : MonoBehaviour
{
    Spawner_Player spawnerRef;
    Hooks hooksRef;

    public GameObject platformTrigger;
    GameObject playerObj;

    public enum objType { Hook, Platform, StartPlatform };
    public objType myType;

    /// <summary>
    /// Example: with the player at x 100, platforms and hooks retire below x 75 and the start
    /// platform below x 60.
    /// </summary>
    float despawnOffest = 25;

    void Awake()
    {
        spawnerRef = GameObject.Find("Spawner").gameObject.GetComponent<Spawner_Player>();
        playerObj = GameObject.FindGameObjectWithTag("Player");

        if (myType == objType.Hook)
        {
            hooksRef = this.gameObject.GetComponent<Hooks>();
        }

        // Outside the tutorial, the start platform's trigger is off from the start.
        if (GameMananger.tutorial == false && myType == objType.StartPlatform)
        {
            platformTrigger.SetActive(false);
        }
    }

    void Update()
    {
        if (GameMananger.tutorial == false)
        {
            if (myType == objType.Platform)
            {
                if (this.transform.position.x < playerObj.transform.position.x - despawnOffest)
                {
                    spawnerRef.activePlatformList.Add(this.gameObject);
                    this.gameObject.SetActive(false);
                    platformTrigger.SetActive(true);
                }
            }
            else if (myType == objType.Hook)
            {
                if (this.transform.position.x < playerObj.transform.position.x - despawnOffest)
                {
                    spawnerRef.DespawnHook(hooksRef.id);
                    this.gameObject.SetActive(false);
                }
            }
            else if (myType == objType.StartPlatform)
            {
                if (this.transform.position.x < playerObj.transform.position.x - (despawnOffest + 15))
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

}
