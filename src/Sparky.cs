using UnityEngine;

// This script controls the movement of a game object called "Sparky".
// Sparky is a bot that moves towards a specified position, either the player's position
// or a position that is calculated based on the location of the last platform.
public class Sparky : MonoBehaviour
{
    // References to other game objects in the scene
    public Transform player; // The player game object
    Vector3 awayPosition; // The position where Sparky should move when the game has not started
    Vector3 onPosition; // The position where Sparky should move when the game has started
    Vector3 goPosition; // The position where Sparky should currently move towards
    public Transform text; // UI Indicator sprites

    // This method is called once before the first frame update
    void Start()
    {
        // Initialize Sparky's position to the position where it should move when the game has not started
        goPosition = awayPosition;
    }

    // This method is called once per frame
    void Update()
    {
        // Calculate the positions where Sparky should move when the game has not started and when the game has started
        if(levelManager.lastPlatform != null)
        awayPosition = levelManager.lastPlatform.transform.position + new Vector3(-12, 7, -5);
        // Computed each frame with no null check, so player must be assigned.
        onPosition = player.transform.position + new Vector3(6f, 3f, 5);
        
        // Check if the player has died and update Sparky's movement and UI indicator accordingly
        if (levelManager.lives == 0) {
            // On death Sparky moves to the player and shows its indicator; otherwise it waits near
            // the last platform.
            goPosition = onPosition;
            text.gameObject.SetActive(true);
        } else {
            goPosition = awayPosition;
            text.gameObject.SetActive(false);
        }
        
        // Calculate the distance between Sparky and the away position
        float dist = Vector3.Distance(transform.position, awayPosition);
        // Clamps the distance as it will be utilized differently later.
        dist = Mathf.Clamp(dist, 0.5f, 1);
        
        // Adjust Sparky's speed based on whether or not the player has died
        if (levelManager.lives == 0) {
            // Dividing the distance makes the speed below larger: at dist 0.5 and death, 35 / 0.1
            // = 350 units per second.
            dist /= 5;
        }
        
        // Move Sparky towards the target position at a speed that is inversely proportional to the clamped distance
        transform.position = Vector3.MoveTowards(transform.position, goPosition, Time.smoothDeltaTime * 35 / dist);
    
        // Call the timeBloxSet method to update the player's highest recorded time
        timeBloxSet();
    }

    // Method to meet main descriptor for updating highscore on death.
    public void timeBloxSet() {
        // Update the player's highest recorded time if the current time is greater than the previously recorded highest time
        if (timer.playTime > PlayerPrefs.GetFloat("timeBlox")) {
            // PlayerPrefs returns 0 when the key is absent, so the first positive time is always
            // stored.
            PlayerPrefs.SetFloat("timeBlox", timer.playTime);
        }
    }
}
