/*
 * Tracks level end and pause through static flags that Player, Gun and WeaponHolder read. The
 * level finishes once the player is within 2 units of the LevelEnd object, after which Escape
 * returns to the main menu. In scenes with build index 3 or higher, Escape toggles the pause
 * screen and Time.timeScale while the level runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager instance = null;
    GameObject levelEnd;
    public static bool gameEnded;
    public static bool gamePaused;
    Player player;
    public GameObject pauseScreen;
    public GameObject levelEndScreen;
    public GameObject deathScreen;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start() {
        levelEnd = GameObject.FindWithTag("LevelEnd");
        player = FindObjectOfType<Player>();
        // gameEnded is static, so it keeps its value across scene loads and must be reset here.
        gameEnded = false;
    }

    public void LevelFailed() {
        deathScreen.SetActive(true);
    }

    void Update() {
        // Testing gameEnded first means the player is not read after Die has destroyed it and set
        // the flag.
        if (!gameEnded && Vector3.Distance(player.transform.position, levelEnd.transform.position) < 2f) {
            FinishLevel();
        }

        if (gameEnded && Input.GetKeyDown(KeyCode.Escape)) {
            LevelManager.instance.LoadLevelString("Main Menu");
        }

        if (SceneManager.GetActiveScene().buildIndex >= 3 && Input.GetKeyDown(KeyCode.Escape) && !gameEnded) {
            if (pauseScreen.activeInHierarchy) {
                pauseScreen.SetActive(false);
                Time.timeScale = 1;
                gamePaused = false;
            } else if (!pauseScreen.activeInHierarchy) {
                pauseScreen.SetActive(true);
                Time.timeScale = 0;
                gamePaused = true;
            }
        }
    }

    void FinishLevel() {
        levelEnd.GetComponent<Animator>().SetTrigger("EndReached");
        levelEndScreen.SetActive(true);
        gameEnded = true;
    }
}
