/*
 * Shows the active scene's name, the level number, in this Text for one second, then deactivates
 * itself; the timer resets, so it runs afresh if the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelNumberCanvas : MonoBehaviour
{
    float currentTime = 0;
    float numberDissapearTime= 1.0f;


    // Use this for initialization
    void Start()
    {
       this.gameObject.GetComponent<Text>().text = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        if(currentTime > numberDissapearTime)
        {
            this.gameObject.SetActive(false);
            currentTime = 0;
        }
    }
}
