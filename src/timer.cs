using UnityEngine;
using UnityEngine.UI;

// Classifier
// Sets time based on game traversal and managing playtime and blox
public class timer : MonoBehaviour
{
    Text timerText; // Reference to the timer text UI element
    public static float playTime; // Playtime score of player updated in real time
    public static float startTimer; // Initial playtime score to change with game progression... should be zero
    public static float addTime; // Used to add to playtime score
    public static float remainingTime; // ... credits if updateed... lol
    public static float minusTime; // Used to deduct from player's playtime
    public static float score; // Credits if updated!! lol
    public static float ok; // credits if updated... lol again
    public static float finalScore; // credits if updated!
    public static float timeBlox; // Stored player playtime as a cache
    public static float blox; // Player blocky updated in real time used as health


    /// <summary>
    /// Only x is read for scoring; 1 means full rate and 0 means no gain.
    /// </summary>
    public static Vector3 scoreVector; // For vector multiplication for logic during scoring

    //  Start is called before the first frame update
    void Start()
    {
        // Reset the score vector to full speed.
        scoreVector = new Vector3(1, 1, 1);
    }

    // OnEnable is called when the object becomes enabled
    void OnEnable() {
        
        // This one is the timer display
        timerText = GetComponent<Text>();
        // Sets the intitial letters to be displayed at zero.
        startTimer = 0;
    }

    // Update is called once per frame
    void Update() {
        // Reduction in lives vector timescale reduction for mild cool impactings!
        if (levelManager.isGameOver == false && levelManager.isPlaying ) {
            // Manages reduction in score timing to allow X2 speed when playing, 
            // top it off to remove when dead within deactivation functions in other classes.
            
            // Vector3.MoveTowards Method (Vector3, Vector3, float)
            // Calculates a position between the points specified by current and target,
            // clamped so the distance moved is no greater than maxDistanceDelta.
            
            // Step is deltaTime × √2 × 0.707 ≈ deltaTime, so recovery from 0 to 1 takes about one
            // second.
            scoreVector = 
                Vector3.MoveTowards(scoreVector, 
                    new Vector3(1, 1, 1), 
                    Time.deltaTime * Mathf.Sqrt(2.0f) * 0.707f);
            // Update the playtime variable
            playTime += Time.deltaTime * scoreVector.x * Mathf.Sqrt(2.0f);
            // Totally want to make sure time is stopped when relaxed otherwise just let it be.
            if (levelManager.learnMode == true || levelManager.easyMode == true) {
                // In learn or easy mode playTime is set to one frame's gain rather than
                // accumulated, so it never builds up.
                playTime = Time.deltaTime * scoreVector.x * Mathf.Sqrt(2.0f);
            }
            // More vital score information gets cleared when the player is dead
            if (levelManager.lives == 0) {
                // A dead player's score is wiped each frame; Sparky records the best score before
                // this from the same value.
                playTime = 0;
            }
        }
        // Set blox selecting time posters...
        timerText.text = 
            "Health blox: " + levelManager.blox.ToString("0") + "\n" 
          + "lives: " +  levelManager.lives + "\n" 
          + "Time blox: " + playTime.ToString("0.000");

    }
}
