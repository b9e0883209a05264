/*
 * Shows one status-effect icon and tracks its remaining rounds. InitView picks an image prefix and
 * frame count for the state type. A single frame is set once from Images/Gif, while several frames
 * are cycled every 0.2 seconds by a coroutine that restarts itself until the object is destroyed.
 * Assigning Rounds can destroy the icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleStateImgOC : MonoBehaviour {

    public int                  rounds;
    private float               gifImgTime = 0.2f;
    private AddStateType        type;

    public int Rounds
    {
        get{ return rounds; }
        set
        {
            rounds = value;
            // && binds tighter than ||, so only drug waits for the count to reach 0; any
            // assignment at all destroys a sleep or shield icon.
            if ((value <= 0 && type == AddStateType.AddStateTypeDrug) || 
                type == AddStateType.AddStateTypeSleep ||
                type == AddStateType.AddStateTypeShield)
            {
                Destroy(gameObject);
            }
        }
    }

	public void InitView(AddStateType stateType, int stateRound)
    {
        type = stateType; 
        // This writes the field, not the property, so setting up a sleep or shield icon does not
        // destroy it.
        rounds = stateRound;
        string preString = string.Empty;
        int imageAmount = 1;
        switch(stateType)
        {          
            case AddStateType.AddStateTypeDrug:
                preString = "gifDrug";
                imageAmount = 4;
                break;
            case AddStateType.AddStateTypeSleep:
                preString = "gifSleep";
                imageAmount = 6;
                break;
            case AddStateType.AddStateTypeShield:
                preString = "gifShield";
                imageAmount = 1;
                break;
            case AddStateType.AddStateTypeAddAttack:
                preString = "gifAAttack";
                imageAmount = 1;
                break;
            case AddStateType.AddStateTypeAddDefend:
                preString = "gifADefend";
                imageAmount = 1;
                break;
            case AddStateType.AddStateTypeReduceAttack:
                preString = "gifRAttack";
                imageAmount = 1;
                break;
            case AddStateType.AddStateTypeReduceDefend:
                preString = "gifRdefend";
                imageAmount = 1;
                break;
            case AddStateType.AddStateTypeSpecial1:
                preString = "gifSpecial1";
                imageAmount = 1;
                break;
        }
        InitGifImage(preString, imageAmount);
    }

    public void InitImageView(string imgString)
    {
        Image stateImg = gameObject.transform.GetComponent<Image>();
        stateImg.sprite = Resources.Load("Images/Gif/" + imgString, typeof(Sprite)) as Sprite;
    }

    void InitGifImage(string preString,int imageAmount)
    {
        // A count of 0 or 1 loads the prefix itself as the sprite name, with no frame number.
        if (imageAmount <= 1)
        {
            InitImageView(preString);
            return;
        }
        Image stateImg = gameObject.transform.GetComponent<Image>();
        StartCoroutine(ChangeImage(stateImg, 0, imageAmount, preString));
    }
    
    IEnumerator ChangeImage(Image image, int picIndex ,int picAmount, string preString)
    {
        image.sprite = Resources.Load("Images/Gif/" + preString + picIndex, typeof(Sprite)) as Sprite;

        yield return new WaitForSeconds(gifImgTime);
        // Frames run from 0 to picAmount - 1 and wrap: drug with 4 frames shows gifDrug0 to
        // gifDrug3, then gifDrug0 again.
        if (picIndex == picAmount - 1)
        {
            picIndex = 0;
        }
        else
        {
            picIndex++;
        }
        // Each pass starts the next one as a new coroutine instead of looping in place.
        StartCoroutine(ChangeImage(image, picIndex, picAmount, preString));
    }
}
