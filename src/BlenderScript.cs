/*
 * Drives a blender through a two-step cycle. In start mode a click begins a timed mix, and when
 * the countdown in Update runs out the blender switches to transfer mode and shows a fill tinted
 * by fruitType. A click in transfer mode pours into the boba cup: it tints the cup's mask the same
 * way, picks a happy or sad face by comparing fruitType with gameController.customerWant, and
 * hands clicks over to bobaCupClick. The startMode, transferMode and canClick flags are shared by
 * all the mouse handlers, so which handler acts depends on the last state change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlenderScript : MonoBehaviour
{
    public string clickToTransfer;
    public string clickToStart;
    /// <summary>
    /// Gates every mouse handler here; pouring clears it and nothing in this script sets it back to
    /// true.
    /// </summary>
    public bool canClick;
    public GameObject selectionBub;
    public Text displayText;
    public bool startMode;
    public bool transferMode;

    public bool isMixing;
    /// <summary>
    /// Seconds left in the current mix, counted down only while isMixing is true.
    /// </summary>
    public float mixTime;

    public SpriteRenderer bobaCup;
    public SpriteRenderer bobaMask;
    public SpriteRenderer bobaFace;
    public Sprite faceHappy;
    public Sprite faceSad;
    public Sprite cupWithStraw;
    public Sprite emptyCup;
    public Sprite bobaMaskSprite;

    public Color strawberry;
    public Color watermelon;
    public Color kiwi;
    public Color mocha;
    public Color citrus;

    public string fruitType;
    public SpriteRenderer blenderFill;
    public GameObject[] fruitsObjs;

    public AudioClip ahh;
    public AudioClip blenderRun;

    public GameScript gameController;
    public BobaCupClick bobaCupClick;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //lets the machine run
        if(isMixing == true)
        {
            // Subtracting frame time makes the mix last the same real time at any frame rate.
            mixTime = mixTime - Time.deltaTime;
            // On expiry the modes flip, so the next click transfers instead of starting another
            // mix.
            if (mixTime <= 0)
            {
                startMode = false;
                transferMode = true;
                isMixing = false;
                displayText.text = clickToTransfer;
                blenderFill.gameObject.SetActive(true);
                // A fruitType other than these five names leaves the fill with whatever color it
                // already had.
                if(fruitType == "Strawberry")
                {
                    blenderFill.color = strawberry;
                }
                else if (fruitType == "Watermelon")
                {
                    blenderFill.color = watermelon;
                }
                else if (fruitType == "Kiwi")
                {
                    blenderFill.color = kiwi;
                }
                else if (fruitType == "Mocha")
                {
                    blenderFill.color = mocha;
                }
                else if (fruitType == "Citrus")
                {
                    blenderFill.color = citrus;
                }

                // Only the first mix uses the inspector value; every later mix runs 5 seconds,
                // about 300 frames at 60 fps.
                mixTime = 5;
            }
        }
    }


    private void OnMouseEnter()
    {
        //based on the current "mode" of the blender, display appropriate UI
        if (canClick == true)
        {
            // With neither mode set, hovering shows no bubble.
            if (startMode == true)
            {
                selectionBub.SetActive(true);
                displayText.text = clickToStart;
            }
            if (transferMode == true)
            {
                selectionBub.SetActive(true);
                displayText.text = clickToTransfer;
            }
        }


    }

    private void OnMouseExit()
    {
        if(canClick == true)
        {
            selectionBub.SetActive(false);
        }

    }

    private void OnMouseDown()
    {
        if (canClick == true)
        {
            //code to start the blender
            if (startMode == true)
            {
                // startMode stays true during a mix, so clicking again only restarts the motor
                // sound and does not reset mixTime.
                isMixing = true;


                GetComponent<AudioSource>().clip = blenderRun;
                GetComponent<AudioSource>().Play();
            }

            //code to transfer contents to boba cup
            //hides the fruits, turns cup to fruit color, changes to happy "tapioca" face, and shows that i can now start mixing fruits again
            if (transferMode == true)
            {
                foreach (GameObject fruit in fruitsObjs)
                {
                    fruit.SetActive(false);
                }

                // A match plays the sound, marks the order right and sets the happy face after a
                // delay; a mismatch shows the sad face at once.
                if (gameController.customerWant == fruitType)
                {
                    GetComponent<AudioSource>().clip = ahh;
                    GetComponent<AudioSource>().Play();

                    bobaCupClick.isRightOrder = true;
                    // Until ChangeFace runs one second later, bobaFace keeps its previous sprite,
                    // which is why BobaCupClick uses the happy face directly for right orders.
                    StartCoroutine(ChangeFace());
                }
                else
                {
                    bobaFace.sprite = faceSad;
                    bobaCupClick.isRightOrder = false;
                }

                bobaCup.sprite = cupWithStraw;
                bobaFace.gameObject.SetActive(true);
                bobaMask.gameObject.SetActive(true);
                blenderFill.gameObject.SetActive(false);


                // Same five-way match as the fill; an unknown fruitType keeps the mask's old
                // color.
                if (fruitType == "Strawberry")
                {
                    bobaMask.color = strawberry;
                }
                else if (fruitType == "Watermelon")
                {
                    bobaMask.color = watermelon;
                }
                else if (fruitType == "Kiwi")
                {
                    bobaMask.color = kiwi;
                }
                else if (fruitType == "Mocha")
                {
                    bobaMask.color = mocha;
                }
                else if (fruitType == "Citrus")
                {
                    bobaMask.color = citrus;
                }

                selectionBub.SetActive(false);
                // Clicks pass to the cup, and this blender stops responding because canClick is
                // cleared next.
                bobaCupClick.canClick = true;
                bobaCup.sprite = cupWithStraw;
                canClick = false;
                // Returning to start mode means the next enabled click begins a new mix.
                startMode = true;
                transferMode = false;
                
            }
        }
    }

    private void OnMouseUp()
    {
        //button logic
        if (canClick == true)
        {
            if (startMode == true)
            {
                // Releasing keeps the mix running but stops the sound started on press, so the
                // motor is heard only while the button is held.
                isMixing = true;
                GetComponent<AudioSource>().Stop();
            }
            if (transferMode == true)
            {
                GetComponent<AudioSource>().Stop();
            }
        }
    }

    /// <summary>
    /// Delays the happy face by one second after a correct pour.
    /// </summary>
    IEnumerator ChangeFace()
    {
        yield return new WaitForSeconds(1);
        bobaFace.sprite = faceHappy;
    }


}
