/*
 * Makes a fruit respond to the mouse: hovering shows a highlight bubble and the fruit's name, and
 * clicking hides the other fruits, reveals the blender's fruit and passes this fruit's type to the
 * blender.
 */
using UnityEngine;
using UnityEngine.UI;

public class FruitEvts : MonoBehaviour
{

    public string fruitType;
    public GameObject selectedFruitBub;
    public Text displayText;
    public GameObject[] allOtherFruits;
    public GameObject blenderFruit;
    public BlenderScript blender;
    public bool canClick = true;

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseEnter()
    {
        selectedFruitBub.SetActive(true);
        displayText.text = fruitType;
    }

    void OnMouseExit()
    {
        selectedFruitBub.SetActive(false);
    }

    void OnMouseDown()
    {
        foreach(var fruit in allOtherFruits)
        {
            fruit.SetActive(false);
        }

        canClick = false;

        blenderFruit.SetActive(true);
        // The blender takes this fruit's type, and its clicks are enabled only after that.
        blender.fruitType = fruitType;
        blender.canClick = true;
    }
}
