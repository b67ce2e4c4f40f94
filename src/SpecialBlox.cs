using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the behavior of special blocks in the game.
/// </summary>
public class SpecialBlox : MonoBehaviour
{
    private Vector3 startingPosition; // Store the initial position of the special block.
    public Transform player; // Reference to the player object for interaction.
    public float rotateSpeed = 25.0f; // Speed at which the special block rotates.
    public bool isRainbow; // Indicates if the special block is a rainbow block.
    public int livesGained; // xDDD -- Represents the number of extra lives gained upon collision.
    public int bloxGained; // Represents the amount of points gained upon collision.
    public Transform sparky; // Reference to the Sparky transform for handling stuff lmao.
    public Transform hitText; // Reference to the hitText transform for displaying gains.
    public bool isElementZ; // Indicates uh.... lol ok :)
    public Color red;
    public Color green;
    public AudioClip got; // Audio clip for when block is handled with touch.
    private AudioSource audioSource; // Reference to the AudioSource component.
    public List<string> compliments = new List<string>(); // List of compliments displayed as random with critera with each block collection.

    void Start()
    {
        // Get AudioSource, and set the start position and hit item string list.
        audioSource = GetComponent<AudioSource>();
        startingPosition = transform.position;
        // Start appends each time it runs; the list may also hold entries set in the inspector,
        // which shift these.
        compliments.Add("You're amazing!");
        compliments.Add("Keep up the good work!");
        compliments.Add("You're doing awesome!");
        compliments.Add("Woooooo!");
        compliments.Add("beep boop <3");
        compliments.Add("What a wild ride!");
        compliments.Add("Hey...  you're cool.");
        compliments.Add("How many digits can you count?");
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Player") {
            // Runs when the player collides with the special block.
            // Handles blox and hit text handles. With auditory ques XD
            levelManager.blox += bloxGained;
            // Both texts spawn 3 units below the block at z -20, matching the hit text in Player.
            Transform hit = Instantiate(hitText, new Vector3(transform.position.x, transform.position.y - 3, -20), Quaternion.identity);
            hit.GetComponent<TextMesh>().text = "b++";
            hit.GetComponent<TextMesh>().characterSize = 0.5f;
            hit.GetComponent<TextMesh>().color = new Color(73.0f/255.0f, 207.0f/255.0f, 101.0f/255.0f);
            // Yields 0 to 7, so the list must hold at least eight entries.
            int ran = (int) UnityEngine.Random.Range(0.0f, 7.9999f);
            Transform text = Instantiate(hitText, new Vector3(transform.position.x, transform.position.y - 3, -20), Quaternion.identity);
            text.GetComponent<TextMesh>().text = compliments[ran];
            text.GetComponent<TextMesh>().characterSize = 0.35f;

            audioSource.PlayOneShot(got, 0.84f);
            // Takes away the special block's transform.
            if (isRainbow == true) {
                // Moved far off-screen instead of disabled so FixedUpdate keeps running and can
                // return a rainbow block to sparky.
                transform.position = new Vector3(-15, -1000, 0);
            } else {
                transform.position = new Vector3(-15, -1000, 0);
            }
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Updates the position of selected spBlox methodology for current condition after game beginning.
        if (isRainbow == true) {
            // Calculates the distance between the special block and the player.
            float dist = Vector3.Distance(transform.position, player.position);
            // Clamped to 2 to 8, so the dist > 0 check below always passes and speed ranges from
            // 7.5 to 30 units per second.
            dist = Mathf.Clamp(dist, 2, 8);
            // Check if the special block has left the play area.
            if (transform.position.x <= -10 || transform.position.y <= Camera.main.transform.position.y - 15) {
                // Brings the special block back to sparky (bot).
                // Keeps objects active and prevents calculations from issues if neccessary.
                if (sparky != null) {
                    transform.position = sparky.position;
                }
            }
            if (player.gameObject.activeSelf == true && dist > 0) {
                // Adjusts the movement speed based on the player's condition regardless.
                // The found condition adds about a second of reaction time to the player
                // while incorporating the collectable behavior to adjust accordingly.
                float speed = 60;
                // Increase the speed when player dies para queue effects lololol
                if (levelManager.lives == 0) {
                    // Ten times faster after death, 75 to 300 units per second.
                    speed *= 10;
                }
                
                transform.position = Vector3.MoveTowards(transform.position, player.position, Time.deltaTime * speed / dist);

            }
        }
    }
}
