using UnityEngine;

/// <summary>
/// Serves the filled cup by copying its look to the counter cup and emptying itself.
/// </summary>
public class BobaCupClick : MonoBehaviour
{
    public Animator cam;
    public BlenderScript blender;
    public GameObject[] fruites;
    public bool canClick;
    public Sprite face;

    public SpriteRenderer bobaMask;
    public SpriteRenderer bobaFace;
    public Sprite bobaCupEmpty;

    public GameObject bobaCupOnCounter;
    public SpriteRenderer counterCupMask;
    public SpriteRenderer counterCupFace;
    public GameObject counterCup;
    public bool isRightOrder;

    public GameScript gameController;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {
        if (canClick == true)
        {
            foreach (GameObject fruit in fruites)
            {
                fruit.SetActive(true);
            }

            gameObject.GetComponent<SpriteRenderer>().sprite = bobaCupEmpty;
            bobaMask.gameObject.SetActive(false);
            bobaFace.gameObject.SetActive(false);
            // Copied before the face is reset at the end, so the counter cup gets the result face; a right
            // order gets the happy face even if the blender's delayed ChangeFace has not set it yet.
            counterCupFace.sprite = isRightOrder ? blender.faceHappy : bobaFace.sprite;
            counterCupMask.color = bobaMask.color;

            // The state path must match a state in the camera Animator.
            cam.Play("Base Layer.Camera_moveleft");
            counterCup.SetActive(true);

            if (isRightOrder)
            {
                counterCup.GetComponent<CounterBobaClick>().isCorrectOrder = true;
            }
            else
            {
                counterCup.GetComponent<CounterBobaClick>().isCorrectOrder = false;
            }

            bobaFace.sprite = face;
            // Served once; the next pour makes the cup clickable again.
            canClick = false;
        }
    }
}
