/*
 * Loads scenes by name, by build index, by the previous index or by the current index. After each
 * load request it clears the static pause flag and resets Time.timeScale, so a level left while
 * paused runs at normal speed. In scenes with build index 2 or lower, Escape returns to the main
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    public static LevelManager instance;

    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Update() {
        if (SceneManager.GetActiveScene().buildIndex <= 2 && Input.GetKeyDown(KeyCode.Escape)) {
            LoadLevelString("Main Menu");
        }
    }

    public void LoadLevelString(string name) {
        SceneManager.LoadScene(name);
        GameManager.gamePaused = false;
        Time.timeScale = 1;
    }

    public void LoadLevelInt(int index) {
        SceneManager.LoadScene(index);
        GameManager.gamePaused = false;
        Time.timeScale = 1;
    }

    public void LoadLastLevel() {
        // Index 0 has no previous scene, so the call does nothing there.
        if (SceneManager.GetActiveScene().buildIndex > 0) {
            LoadLevelInt(SceneManager.GetActiveScene().buildIndex - 1);
            GameManager.gamePaused = false;
            Time.timeScale = 1;
        }
    }

    public void RestartLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        GameManager.gamePaused = false;
        Time.timeScale = 1;
    }

    public void Exit() {
        Application.Quit();
    }
}
