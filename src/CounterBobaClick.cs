using UnityEngine;

public class CounterBobaClick : MonoBehaviour
{
    public bool isCorrectOrder;
    public Animator customer;
    public SpriteRenderer customerFace;
    public Sprite customerFaceHappy;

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
        // The customer always walks away. Without a correct order the face stays as it is, which
        // is mehFace from the spawn.
        customer.Play("Base Layer.customer_walkaway");
        if (isCorrectOrder)
        {
            customerFace.sprite = customerFaceHappy;
        }
        gameObject.SetActive(false);
        // Hiding the cup first prevents serving it again. EndOrder brings the next customer after
        // one second.
        gameController.EndOrder();
    }
}
