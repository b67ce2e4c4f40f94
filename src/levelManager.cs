using UnityEngine;

// Holds the state that the other scripts share, answers the screen's buttons and creates the platforms.
public class levelManager : MonoBehaviour
{
    public static GameObject lastPlatform; // The last platform created
    public static bool isPlaying; // Whether play has started
    public static bool isGameOver; // Set once the last life is gone
    public static bool learnMode; // Hits give blox instead of costing them
    public static bool easyMode; // Relax mode: spikes are hidden
    public static int lives = 3; // Lives left
    public static int blox; // Health blox
    public static int Defense; // Subtracted from the blox each hit costs
    public GameObject platform; // The platform to copy

    // Start is called before the first frame update
    void Start()
    {
        lastPlatform = Instantiate(platform, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // PlatformDestroy deactivates the last platform after its time, so the next one takes its place.
        if (!lastPlatform.activeSelf) {
            lastPlatform = Instantiate(platform, transform.position, Quaternion.identity);
        }
    }

    // Go button
    public void go() {
        isPlaying = true;
    }

    // Relax button
    public void relax() {
        easyMode = !easyMode;
    }

    // Learn button
    public void learn() {
        learnMode = !learnMode;
    }

    // Exit button
    public void exit() {
        Application.Quit();
    }
}
