/*
 * Runs the menus, music, game-over screen and ads from one object kept alive across scene loads,
 * so its fields, such as the retry counter and the ads, outlive each level. Buttons call the
 * public methods, which play a click and change which child panels are active; the level pages
 * menu1 to menu5 hold eight levels each. Level code reaches it only through PlayerPrefs:
 * rhombusTrigger sets "gameOvered", which Update polls, and controller writes "lastLevelPlayed",
 * which picks the page shown. The banner is hidden except on the game-over screen, and the
 * interstitial is loaded ahead and shown on every third retry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class mainMenu : MonoBehaviour
{

    /// <summary>
    /// Child panels found by name in Start; if a child is missing, Find leaves the field null and
    /// the first use throws.
    /// </summary>
    Transform mainCanvas;
    Transform gameMenu;
    Transform pauseMenu;
    Transform gameOverMenu;

    /// <summary>
    /// nextMenu and previousMenu act on the first active page, checked from menu1 to menu5.
    /// </summary>
    Transform menu1;
    Transform menu2;
    Transform menu3;
    Transform menu4;
    Transform menu5;

    public AudioClip menuButtonSound;

    int lastLevelNumber;
    int sceneNumber;
    int musicNumber;
    /// <summary>
    /// Retries since the interstitial was last offered; it lives on the persistent object, so scene
    /// reloads keep it.
    /// </summary>
    int retryTimes = 0;
    float currentTime;
    string sceneName;

    /// <summary>
    /// While this is false, Update picks a track and starts it; Update sets it back to false once
    /// neither track is playing.
    /// </summary>
    public bool musicIsPlaying = false;
    public AudioSource music1;
    public AudioSource music2;

    /// <summary>
    /// Seconds between rhombusTrigger flagging a crash and the game-over menu appearing.
    /// </summary>
    float gameOverMenuShowTime = 2.0f;

    /// <summary>
    /// geciciReklam is replaced after each show; bannerReklam is loaded once in Start and
    /// afterwards only shown and hidden.
    /// </summary>
    private InterstitialAd geciciReklam;
    private BannerView bannerReklam;

    // Use this for initialization
    void Start()
    {
        // Keeps this object, its panels and its ads across level loads. PlayerPrefs persist
        // between sessions, so the crash flag is cleared here to stop a stale one from opening the
        // game-over menu.
        DontDestroyOnLoad(this.gameObject);
        PlayerPrefs.SetInt("gameOverCount", 0);
        PlayerPrefs.SetInt("gameOvered", 0);


        AudioListener.volume = 10;

        mainCanvas = this.gameObject.transform.Find("mainCanvas");
        gameMenu = this.gameObject.transform.Find("gameMenu");
        pauseMenu = this.gameObject.transform.Find("pauseMenu");
        gameOverMenu = this.gameObject.transform.Find("gameOverMenu");
        menu1 = this.gameObject.transform.Find("menu1");
        menu2 = this.gameObject.transform.Find("menu2");
        menu3 = this.gameObject.transform.Find("menu3");
        menu4 = this.gameObject.transform.Find("menu4");
        menu5 = this.gameObject.transform.Find("menu5");

        mainCanvas.gameObject.SetActive(true);
        gameMenu.gameObject.SetActive(false);
        // Opens the level page that holds the last level played.
        lastLevelPlayedMenu();


        // Requesting at startup gives the ad time to report IsLoaded by the third retry.
        geciciReklam = new InterstitialAd("INTERSTITIAL_AD_UNIT_ID");
        AdRequest geciciReklamRequest = new AdRequest.Builder().Build();
        geciciReklam.LoadAd(geciciReklamRequest);

        bannerReklam = new BannerView("BANNER_AD_UNIT_ID",AdSize.Banner, AdPosition.Bottom);
        AdRequest bannerReklamRequest = new AdRequest.Builder().Build();
        bannerReklam.LoadAd(bannerReklamRequest);
        // Loaded but hidden; only the game-over screen shows it.
        bannerReklam.Hide();
        
    }

    // Update is called once per frame
    void Update()
    {

        if(musicIsPlaying == false)
        {
            music1.Stop();
            music2.Stop();
            musicIsPlaying = true;
            // Random.Range with int arguments excludes the maximum, so musicNumber is 1 or 2.
            musicNumber = Random.Range(1, 3);
            if(musicNumber == 1)
            {
                music1.Play();
            }
            if (musicNumber == 2)
            {
                music2.Play();
            }
            
        }

        // When the chosen track ends, both sources are idle, and resetting the flag makes the
        // block above pick again next frame.
        if(music1.isPlaying == false && music2.isPlaying == false)
        {
            musicIsPlaying = false;
        }
        // currentTime grows only while the flag is set and is zeroed when the menu opens, so the
        // menu appears about two seconds after the crash.
        if (PlayerPrefs.GetInt("gameOvered") == 1)
        {
            currentTime += Time.deltaTime;
            if (currentTime > gameOverMenuShowTime)
            {
                PlayerPrefs.SetInt("gameOvered", 0);
                currentTime = 0;
                // The game-over screen replaces every other panel and level page, and it is the
                // only place the banner is shown.
                mainCanvas.gameObject.SetActive(false);
                gameMenu.gameObject.SetActive(false);
                gameOverMenu.gameObject.SetActive(true);
                bannerReklam.Show();
                menu1.gameObject.SetActive(false);
                menu2.gameObject.SetActive(false);
                menu3.gameObject.SetActive(false);
                menu4.gameObject.SetActive(false);
                menu5.gameObject.SetActive(false);
            }

        }

    }

    public void menuButton()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // The clicked button's name is the level number, and parsing then reformatting normalises
        // it, so a button named "07" loads scene "7"; a non-numeric name makes int.Parse throw a
        // FormatException.
        sceneName = EventSystem.current.currentSelectedGameObject.name;
        sceneNumber = int.Parse(sceneName) ;
        SceneManager.LoadScene(""+sceneNumber);
        // This object survives the load, so the in-game panel set here stays in place once the
        // level is showing.
        mainCanvas.gameObject.SetActive(false);
        gameMenu.gameObject.SetActive(true);

        menu1.gameObject.SetActive(false);
        menu2.gameObject.SetActive(false);
        menu3.gameObject.SetActive(false);
        menu4.gameObject.SetActive(false);
        menu5.gameObject.SetActive(false);
    }

    public void gameMenuClose()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        gameMenu.gameObject.SetActive(false);
        // Swaps the in-game panel for the pause panel; pauseMenuClose swaps them back.
        pauseMenu.gameObject.SetActive(true);

    }

    /// <summary>
    /// Reloads the current level. Every third retry shows the interstitial and, once it closes,
    /// replaces it with a freshly requested one.
    /// </summary>
    public void gameMenuRetry()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // Loading the active scene by name restarts the same level, and the panels set below
        // persist across the load.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);// loadscene
        gameOverMenu.gameObject.SetActive(false);
        bannerReklam.Hide();
        gameMenu.gameObject.SetActive(true);

        // Across reloads the counter runs 1, 2, 3; on the third it goes back to 0 and the ad path
        // below runs.
        retryTimes++;
        if (retryTimes == 3)
        {
            retryTimes = 0;
            // A loaded ad shows until the player closes it and is replaced then; one that isn't
            // loaded is replaced at once.
            System.EventHandler<System.EventArgs> replace = (sender, args) =>
            {
                geciciReklam.Destroy();
                geciciReklam = new InterstitialAd("INTERSTITIAL_AD_UNIT_ID");
                AdRequest geciciReklamRequest = new AdRequest.Builder().Build();
                geciciReklam.LoadAd(geciciReklamRequest);
            };
            if (geciciReklam.IsLoaded())
            {
                geciciReklam.OnAdClosed += replace;
                geciciReklam.Show();
            }
            else
            {
                // Called directly with this as sender, so an ad that is not loaded yet is dropped
                // and a fresh one requested at once.
                replace(this, System.EventArgs.Empty);
            }
        }
        

    }

    public void pauseMenuClose()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        gameMenu.gameObject.SetActive(true);
        pauseMenu.gameObject.SetActive(false);

    }

    public void returnToMainMenu()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // Only panels change and no scene is loaded, so the current level scene stays loaded.
        pauseMenu.gameObject.SetActive(false);
        gameMenu.gameObject.SetActive(false);
        mainCanvas.gameObject.SetActive(true);
        gameOverMenu.gameObject.SetActive(false);
        bannerReklam.Hide();
        lastLevelPlayedMenu();

    }

        public void next()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // nextMenu does nothing when menu5 is active.
        nextMenu();
        
    }

    public void back()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // previousMenu does nothing when menu1 is active.
        previousMenu();
        
    }

    public void resetGame()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // Locks levels 2 to 40 and sets lastLevelPlayed to 1, so lastLevelPlayedMenu falls through
        // to menu1; level 1's key is not written here.
        for(int i = 2; i <= 40;i++)
        {
            PlayerPrefs.SetInt("level" + i + "status", 0);
            PlayerPrefs.SetInt("lastLevelPlayed", 1);
        }
    }

    public void hackGame()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // Unlocks levels 2 to 40 by writing the same value, 1, that controller writes when a level
        // is won.
        for (int i = 2; i <= 40; i++)
        {
            PlayerPrefs.SetInt("level" + i + "status", 1);
        }
    }

    public void quitGame()
    {
        AudioSource.PlayClipAtPoint(menuButtonSound, Vector3.zero);
        // Application.Quit has no effect when running in the Unity editor.
        Application.Quit();
    }


    void lastLevelPlayedMenu()
    {
        // Pages hold eight levels each: 2–8 opens menu1, 9–16 menu2, 17–24 menu3, 25–32 menu4 and
        // 33–40 menu5, so level 20 opens menu3.
        lastLevelNumber = PlayerPrefs.GetInt("lastLevelPlayed");   
        if(lastLevelNumber > 1 && lastLevelNumber < 9)
        {
            menu1.gameObject.SetActive(true);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (lastLevelNumber > 8 && lastLevelNumber < 17)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(true);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (lastLevelNumber > 16 && lastLevelNumber < 25)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(true);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (lastLevelNumber > 24 && lastLevelNumber < 33)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(true);
            menu5.gameObject.SetActive(false);
        }
        else if (lastLevelNumber > 32 && lastLevelNumber < 41)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(true);
        }
        else
        {
            // Any other value, such as 1, 0 from an unset key, or anything above 40, only switches
            // menu1 on and leaves the other pages as they were.
            menu1.gameObject.SetActive(true);
        }
    }

    void nextMenu()
    {
        // Moves from the first active page to the next; if menu5 is active, or no page is, nothing
        // changes.
        if (menu1.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(true);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (menu2.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(true);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (menu3.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(true);
            menu5.gameObject.SetActive(false);
        }
        else if (menu4.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(true);
        }
    }

    void previousMenu()
    {
        // Mirrors nextMenu; if menu1 is active, or no page is, nothing changes.
        if (menu2.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(true);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (menu3.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(true);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (menu4.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(true);
            menu4.gameObject.SetActive(false);
            menu5.gameObject.SetActive(false);
        }
        else if (menu5.gameObject.activeSelf)
        {
            menu1.gameObject.SetActive(false);
            menu2.gameObject.SetActive(false);
            menu3.gameObject.SetActive(false);
            menu4.gameObject.SetActive(true);
            menu5.gameObject.SetActive(false);
        }
    }
}
