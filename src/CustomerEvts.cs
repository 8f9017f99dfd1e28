using UnityEngine;

public class CustomerEvts : MonoBehaviour
{
    public GameObject wantBub;
    public Animator cam;

    public bool canClick;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The want bubble follows hover regardless of canClick.
    /// </summary>
    private void OnMouseEnter()
    {
        wantBub.SetActive(true);
    }

    private void OnMouseExit()
    {
        wantBub.SetActive(false);
    }
    private void OnMouseDown()
    {
        if (canClick)
        {
            cam.Play("Base Layer.Camera_moveright");
            canClick = false;
        }
    }
}
