using UnityEngine;

public class WindowRes : MonoBehaviour
{
    public int windowWidth;
    public int windowHeight;
    // Start is called before the first frame update
    void Start()
    {
        // Starts from the current screen size so the steps are relative to it.
        windowWidth = Screen.width;
        windowHeight = Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpRes()
    {
        // Each click grows both sides by 10 pixels in windowed mode, e.g. 800x600 becomes 810x610.
        windowWidth = windowWidth + 10;
        windowHeight = windowHeight + 10;
        Screen.SetResolution(windowWidth, windowHeight, false);
    }
    public void DownRes()
    {
        // Each click shrinks both sides by 10, and no lower limit is checked here.
        windowWidth = windowWidth - 10;
        windowHeight = windowHeight - 10;
        Screen.SetResolution(windowWidth, windowHeight, false);
    }
}
