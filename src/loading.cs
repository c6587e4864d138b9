using UnityEngine;

/// <summary>
/// Splash timer: after three seconds it loads the "entry" scene.
/// </summary>
public class loading : MonoBehaviour
{

    float currentTime;
    float loadingTime = 3.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        currentTime = currentTime + Time.deltaTime;
        if(currentTime > loadingTime)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("entry");
        }
    }
}
