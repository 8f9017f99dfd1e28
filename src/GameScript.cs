/*
 * Cycles customers and keeps the in-game year. EndOrder waits a second, then brings in a new
 * customer with a random sprite and a random order, and writes that order into the want bubble and
 * the blender's fruitType. customerWants and bobaColors are read with the same entry drawn from
 * wantIndex, so every value in wantIndex must be a valid index into both arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{
    public Sprite[] personSprites;
    public string[] customerWants;
    public SpriteRenderer customerMesh;
    public string customerWant;
    public Image bobaPreviewMask;
    public int customerLimit = 3;
    public Text wantText;

    public int year = 1995;
    public int customerNumber = 1;
    public Text yearText;

    public Sprite mehFace;
    public SpriteRenderer customerFace;

    public BlenderScript blender;

    public int[] wantIndex;
    public Color[] bobaColors;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        yearText.text = "Year: " + year.ToString();
    }

    public void EndOrder()
    {
        StartCoroutine(SpawnNewCustomer());
    }

    IEnumerator SpawnNewCustomer()
    {
        yield return new WaitForSeconds(1);

        customerMesh.GetComponent<Animator>().Play("Base Layer.Customer_come");
        // With customerLimit 3 the count runs 1, 2, 3, then the next customer resets it to 1 and
        // adds a year.
        if (customerNumber == customerLimit)
        {
            year++;
            customerNumber = 1;
        }
        else
        {
            customerNumber++;
        }
        customerMesh.sprite = personSprites[Random.Range(0, personSprites.Length)];
        // The integer Random.Range excludes its upper bound, so any entry of wantIndex can be
        // drawn, including the last.
        int randindex = wantIndex[Random.Range(0, wantIndex.Length)];
        customerWant = customerWants[randindex];
        wantText.text = customerWant;
        bobaPreviewMask.color = bobaColors[randindex];
        customerFace.sprite = mehFace;

        blender.fruitType = customerWant;
        // Re-arms the customer's click, which CustomerEvts clears after one use.
        customerMesh.gameObject.GetComponent<CustomerEvts>().canClick = true;
    }
}
