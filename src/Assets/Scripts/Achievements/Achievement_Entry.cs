/*
 * Fills one achievement row's text meshes, claim button sprite and progress bar from its public
 * fields. SetStats must be called after those fields are populated, and again whenever they
 * change, because nothing else refreshes the display.
 */
using UnityEngine;

public class Achievement_Entry : MonoBehaviour
{    
    public TextMesh descriptionText;
    public TextMesh progressText;
    public TextMesh rewardText;
    public GameObject claimButton;
    public GameObject rewardContainerObj;
    public GameObject starIconObj;
    public SpriteRenderer claimButtonRend;
    public Sprite[] claimButtonSprites;
    //IMPORTANT VALUES TO BE POPULATED
    public string entryName;
    public string entryDescription;
    public float entryNumber;
    public float entryProgress;
    public float entryGoal;
    public int rewardAmount;
    public int entryCurStage;
    public int entryMaxStage;
    /// <summary>
    /// Fraction of the goal reached, computed only while progress is still below the goal, and used
    /// only to place the progress bar.
    /// </summary>
    private float curPercentToGoal;
    public GameObject xpRevealerObj;
    public bool allStagesComplete;
    /// <summary>
    /// Local x of the bar revealer at 100%. Progress 30 of goal 120 gives 0.25 × 4.44 = 1.11.
    /// </summary>
    private float xpBarMaxOffset = 4.44f;

    public void SetStats(){
        //CALLED TO SET STATS OF THIS INSTANCE
        descriptionText.text = entryDescription + " (" + entryCurStage + "/" + entryMaxStage + ")";
        // F0 rounds progress to a whole number, so 12.6 of 50 shows as 13/50.
        progressText.text = entryProgress.ToString("F0") + "/" + entryGoal;
        rewardText.text = rewardAmount + "";
        claimButton.name = "Claim " + entryNumber;
        // A stage past the maximum marks the whole chain done, e.g. stage 6 of 5.
        if(entryCurStage > entryMaxStage){
            allStagesComplete = true;
        }
        if(entryProgress < entryGoal){
            claimButtonRend.sprite = claimButtonSprites[0];
        }
        else if(entryProgress >= entryGoal && !allStagesComplete){
            claimButtonRend.sprite = claimButtonSprites[1];
        }
        else if(allStagesComplete = true){
            // Only reached with progress at or above the goal and allStagesComplete already set,
            // so the row drops its stage count, reward and claim button.
            progressText.text = "Complete";
            descriptionText.text = entryDescription;
            rewardText.text = "";
            rewardContainerObj.SetActive(false);
            starIconObj.SetActive(false);
            claimButton.SetActive(false);
        }
        if(entryProgress < entryGoal){
            curPercentToGoal = entryProgress / entryGoal;
            xpRevealerObj.transform.localPosition = new Vector3(curPercentToGoal * xpBarMaxOffset, xpRevealerObj.transform.localPosition.y, xpRevealerObj.transform.localPosition.z);
        }
        else if(entryProgress >= entryGoal){
            xpRevealerObj.transform.localPosition = new Vector3(xpBarMaxOffset, xpRevealerObj.transform.localPosition.y, xpRevealerObj.transform.localPosition.z);
        }
    }

    
}
