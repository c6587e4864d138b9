/*
 * Drives a level's puzzle: tapping a resting piece sets it sliding along its path's waypoints, and
 * when every trail has finished, the next level is unlocked and loaded. Each started piece's tag
 * holds the index of the waypoint it is heading for, so the tag is both state and switch.
 * rhombusTrigger retags a piece "duraklat" at a stopper; that tag matches no index, so the piece
 * halts until it is tapped again. Every tap also calls obstaclePosition, which raises or lowers
 * each path's obstacle; rhombusTrigger crashes a piece into a raised obstacle and clears a low
 * one. Completion goes to PlayerPrefs, where levelStatus and mainMenu read it.
 */
using System.Collections.Generic;
using UnityEngine;

public class controller : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned under each piece when it starts; the end-of-path check counts those clones
    /// through their rhombTrail tag.
    /// </summary>
    public GameObject rhombTrail;

    /// <summary>
    /// Paths in the level: each is searched by child name for pieces and obstacles, and the number
    /// of paths is the count of finished trails that ends the level.
    /// </summary>
    public GameObject[] paths;
    /// <summary>
    /// Waypoints of the piece being processed; they are refilled for each piece because pieces can
    /// sit under different roots.
    /// </summary>
    Transform[] points;
    private List<GameObject> activeRhombs;
    float speed = 10.0f;
    float distance;
    float currentTime = 0;
    int movedRhombs = 0;
    int pointsLength;
    /// <summary>
    /// Set once the level is won; Update then waits levelChangeTime, 1.5 s, before loading the next
    /// scene.
    /// </summary>
    bool levelEnded = false;
    float levelChangeTime = 1.5f;

    /// <summary>
    /// The AudioSource most recently added to a started piece; playGrindSound configures whatever
    /// this holds, so it is assigned just before each call.
    /// </summary>
    AudioSource rhombObjectAudioSource;


    // Use this for initialization
    void Start()
    {
        activeRhombs = new List<GameObject>();

    }

    // Update is called once per frame
    void Update()
    {
        if (levelEnded == true)
        {
            currentTime += Time.deltaTime;
            if (currentTime > levelChangeTime)
            {
                // Scene names are level numbers, so scene "7" loads "8"; int.Parse throws if the
                // active scene's name is not an integer.
                UnityEngine.SceneManagement.SceneManager.LoadScene((int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) + 1).ToString());
            }
        }
        RaycastHit hit;
        Ray ray;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonUp(0))
        { //bunu parmak ekrandan kalktığında yapıyor.
            // Only colliders within 100 units of the camera are hit.
            if (Physics.Raycast(ray, out hit, 100))
            {
                // A resting piece starts at waypoint 1. Retagging it "1" is what the movement loop
                // keys on, and it also keeps this tap from matching the tag checks below.
                if (hit.transform.tag == "static")
                {
                    hit.transform.tag = "1";
                    activeRhombs.Add(hit.transform.gameObject);
                    Instantiate(rhombTrail, hit.transform);
                    rhombObjectAudioSource = hit.transform.gameObject.AddComponent<AudioSource>();
                    playGrindSound();
                    obstaclePosition();

                }
                // A piece halted at a stopper resumes from the waypoint tag rhombusTrigger saved,
                // and its looping grind sound, if it has one, restarts.
                if (hit.transform.tag == "duraklat")
                {
                    hit.transform.tag = hit.transform.GetComponent<rhombusTrigger>().lastRhombTag;
                    if (hit.transform.GetComponent<AudioSource>() != null)
                    {
                        hit.transform.GetComponent<AudioSource>().Play();
                    }
                    obstaclePosition();

                }

                // This tag starts every path's child named sfenksRhomb at once, not just the
                // tapped object, and paths without one are skipped; the obelisk and pyramid blocks
                // below do the same for their names.
                if (hit.transform.tag == "staticSfenks")
                {
                    foreach (GameObject path in paths)
                    {
                        if (path.transform.Find("sfenksRhomb") != null)
                        {
                            path.transform.Find("sfenksRhomb").transform.tag = "1";
                            activeRhombs.Add(path.transform.Find("sfenksRhomb").transform.gameObject);
                            Instantiate(rhombTrail, path.transform.Find("sfenksRhomb").transform);

                            rhombObjectAudioSource = path.transform.Find("sfenksRhomb").transform.gameObject.AddComponent<AudioSource>();
                            playGrindSound();
                        }
                    }
                    obstaclePosition();
                }

                if (hit.transform.tag == "staticObelisk")
                {
                    foreach (GameObject path in paths)
                    {
                        if (path.transform.Find("obeliskRhomb") != null)
                        {
                            path.transform.Find("obeliskRhomb").transform.tag = "1";
                            activeRhombs.Add(path.transform.Find("obeliskRhomb").transform.gameObject);
                            Instantiate(rhombTrail, path.transform.Find("obeliskRhomb").transform);

                            rhombObjectAudioSource = path.transform.Find("obeliskRhomb").transform.gameObject.AddComponent<AudioSource>();
                            playGrindSound();
                        }
                    }
                    obstaclePosition();
                }

                if (hit.transform.tag == "staticPyramid")
                {
                    foreach (GameObject path in paths)
                    {
                        if (path.transform.Find("pyramidRhomb") != null)
                        {
                            path.transform.Find("pyramidRhomb").transform.tag = "1";
                            activeRhombs.Add(path.transform.Find("pyramidRhomb").transform.gameObject);
                            Instantiate(rhombTrail, path.transform.Find("pyramidRhomb").transform);

                            rhombObjectAudioSource = path.transform.Find("pyramidRhomb").transform.gameObject.AddComponent<AudioSource>();
                            playGrindSound();
                        }
                    }
                    obstaclePosition();
                }
            }
            
        }



        // Runs every frame for all started pieces, including halted and finished ones; their tags
        // match no waypoint index, so they stay where they are.
        foreach (GameObject gameObj in activeRhombs)
        {

            // GetComponentsInChildren includes the coordinates object itself at index 0, so the
            // waypoints are 1 to Length-1. With five descendants, Length is 6 and pointsLength is
            // 5.
            points = gameObj.transform.root.Find("coordinates").GetComponentsInChildren<Transform>();
            pointsLength = gameObj.transform.root.Find("coordinates").GetComponentsInChildren<Transform>().Length-1;
            
            for (int i = 1; i <= pointsLength; i++)
            {

                if (gameObj.tag == (i).ToString())
                {
                    distance = Vector3.Distance(gameObj.transform.position, points[i].transform.position);
                    // Within 0.02 units the waypoint counts as reached; until then the piece steps
                    // toward it at speed, 10 units per second, without overshooting.
                    if (distance > 0.02)
                    {
                        gameObj.transform.position = Vector3.MoveTowards(gameObj.transform.position, points[i].transform.position, Time.deltaTime * speed);
                    }


                    else
                    {
                        // Reached waypoints are hidden, except those tagged finishPoint, which are
                        // shown.
                        if (points[i].transform.tag == "finishPoint")
                        {   
                            points[i].transform.GetComponent<Renderer>().enabled = true;
                        }
                        else {   
                            points[i].transform.GetComponent<Renderer>().enabled = false;
                        }
                        
                       
                        // Raising i and the tag together aims the piece at the next waypoint; the
                        // loop's own increment then passes over that index, so movement toward it
                        // starts next frame.
                        i++;
                        gameObj.tag = (i).ToString();

                        // A tag of pointsLength + 1, such as "6" after the last of five waypoints,
                        // marks the path as done, and no index matches it again.
                        if (gameObj.transform.tag == (pointsLength + 1).ToString())
                        {                            
                            

                            foreach (Transform child in gameObj.transform)
                            {
                                

                                if (child.transform.tag == "rhombTrail")
                                {
                                    // Each trail child is counted, the piece's looping sound
                                    // stops, and the trail is destroyed two seconds later.
                                    movedRhombs++;
                                    gameObj.GetComponent<AudioSource>().Stop();
                                    Destroy(child.gameObject, 2.0f);
                                }
                                
                                // When the finished trails equal the number of paths, the level is
                                // won. In scene "5", lastLevelPlayed becomes 5 and "level6status"
                                // becomes 1, which is what levelStatus enables that button from.
                                if (paths.Length == movedRhombs)
                                {
                                    levelEnded = true;
                                    PlayerPrefs.SetInt("lastLevelPlayed", int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name));
                                    PlayerPrefs.SetInt("level" + (int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name) + 1) + "status", 1);
                                }
                            }
                        }
                        


                    }
                }

               }

            
        }





    }
    void playGrindSound()
    {
        // Borrows the clip of the scene object named stoneGrind and loops it at volume 0.3 until
        // it is stopped at the path's end, at a stopper or on a crash.
        rhombObjectAudioSource.clip = GameObject.Find("stoneGrind").GetComponent<AudioSource>().clip;

        rhombObjectAudioSource.volume = 0.3f;
        rhombObjectAudioSource.loop = true;
        rhombObjectAudioSource.Play();
    }
    void obstaclePosition()
    {
        foreach (GameObject path in paths)
        {
            if(path.transform.Find("obstacle") != null)
            {
                GameObject obstacle = path.transform.Find("obstacle").gameObject;
            
            // Toggles the height: an obstacle above 0.1 drops to 0.1, otherwise it rises to 0.95.
            // rhombusTrigger treats an obstacle above 0.5 as a wall and destroys a lower one on
            // contact.
            if (obstacle.transform.position.y > 0.1f)
            {
                obstacle.transform.position = new Vector3(obstacle.transform.position.x, 0.1f, obstacle.transform.position.z);
            }
            else
            {
                obstacle.transform.position = new Vector3(obstacle.transform.position.x, 0.95f, obstacle.transform.position.z);
            }
            }

        }
    }

}
