/*
 * Watches a moving piece's trigger contacts and decides crashes and pauses. Touching another
 * piece, matched by name, or a raised obstacle freezes the piece where it hit and sets PlayerPrefs
 * "gameOvered" to 1 once, which mainMenu polls to show its game-over menu. A stopper is consumed
 * and retags the piece "duraklat", and its waypoint tag is saved for controller to restore on the
 * next tap.
 */
using UnityEngine;

public class rhombusTrigger : MonoBehaviour
{
    bool gameOver;
    bool gameOverCanCount;
    Vector3 crashPosition;
    public string lastRhombTag="1";

    // Use this for initialization
    void Start()
    {
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameOver)
        {
            // Pinning the position every frame overrides controller's MoveTowards, which still
            // acts on the crashed piece's tag.
            this.gameObject.transform.position = crashPosition;
        }
        if(gameOver && gameOverCanCount)
        {
            // Cleared before the call, so the flag is written once per crash.
            gameOverCanCount = false;
            gameOverCountFunction();
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "rhomb" || other.gameObject.name == "pyramidRhomb" || other.gameObject.name == "sfenksRhomb" || other.gameObject.name == "obeliskRhomb" || other.gameObject.name == "triangleRhomb")
        {
            gameOver = true;
            gameOverCanCount = true;
            crashPosition = this.gameObject.transform.position;
            if(this.gameObject.GetComponent<AudioSource>() != null)
            {
                this.gameObject.GetComponent<AudioSource>().Stop();
                GameObject.Find("tuk").GetComponent<AudioSource>().Play();
            }
        }
        if(other.gameObject.tag == "obstacle")
        {
            // controller leaves obstacles at 0.95 when raised and 0.1 when lowered, so 0.5
            // separates the two states.
            if(other.gameObject.transform.position.y > 0.5f)
            {
                gameOver = true;
                gameOverCanCount = true;
                crashPosition = this.gameObject.transform.position;
                if (this.gameObject.GetComponent<AudioSource>() != null)
                {
                    this.gameObject.GetComponent<AudioSource>().Stop();
                    GameObject.Find("tuk").GetComponent<AudioSource>().Play();
                }

            }
            else
            {
                Destroy(other.gameObject);
            }
        }
        if(other.gameObject.tag == "stopper")
        {
            
            Destroy(other.gameObject);
            lastRhombTag = this.gameObject.transform.tag;
            this.gameObject.transform.tag = "duraklat";
            if (this.gameObject.GetComponent<AudioSource>() != null)
            {
                this.gameObject.GetComponent<AudioSource>().Stop();
            }

        }
        
    }

    public void gameOverCountFunction()
    {
        PlayerPrefs.SetInt("gameOvered", 1);
    }
    
}
