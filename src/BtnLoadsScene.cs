using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnLoadsScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// With Unity, a scene can be loaded by name only if it is in the build's scene list.
    /// </summary>
    public void LoadScene(string scenestring)
    {
        SceneManager.LoadScene(scenestring);
    }
}
