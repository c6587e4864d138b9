using UnityEngine;

public class gameGuide : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Button hook: a tap hides this guide object.
    /// </summary>
    public void touchGuide()
    {
        this.gameObject.SetActive(false);
    }
    
}
