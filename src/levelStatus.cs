/*
 * Keeps a level button's interactable state in step with PlayerPrefs every frame. The key is built
 * from the object's name, so a button named "12" reads "level12status".
 */
using UnityEngine;
using UnityEngine.UI;

public class levelStatus : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (this.gameObject.activeSelf)
        {
            if (PlayerPrefs.GetInt("level" + this.gameObject.transform.name + "status") == 1)
            {
                this.gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                this.gameObject.GetComponent<Button>().interactable = false;
            }
        }

    }
}
