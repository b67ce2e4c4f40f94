using UnityEngine;

// Name: UFO
// Description: UFO controls the movement of
// a UFO GameObject in 2D space. The UFO moves towards a target
// position that is above a player character.
public class UFO : MonoBehaviour
{
    public Transform player; // Reference to player GameObject
    public float moveSpeed = 0.01f; // Movement speed of UFO object
    Vector3 startingPos;
    Vector3 target;
    
    /// <summary>
    /// Changes target for movement towards platform.
    /// </summary>
    /// <param name="vector3"></param>
    public void changeTarget(Vector3 vector3) {
        target = vector3;
    }
    
    /// <summary>
    /// Gets target for movement towards platform.
    /// </summary>
    /// <returns></returns>
    public Vector3 getTarget() {
        return target;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Set the startingPos to the current position of the UFO and the target to a fixed starting point
        startingPos = transform.position;
        // Default hover target until play starts; changeTarget can replace it, but Update
        // overrides it while playing.
        target = new Vector3(0, 6, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Set the target to the player's position when the level is playing
        if (levelManager.isPlaying) {
            // Update target to hover on player's head
            target = player.position + new Vector3(0, 5, 0);
        } 
        
        // Calculate a distance scaler to limit UFO speed to change based on the
        // current distance from the target. It makes more sense if the bot moves
        // closer to the target quickly to handle the player on frame.
        float distScale = Vector3.Distance(transform.position, target);
        // Speed scales with distance but never below 5, so at moveSpeed 0.01 the minimum is 0.05
        // units per second and grows when far away.
        distScale = Mathf.Clamp(distScale, 5, 10000);
        // Move the UFO towards the target
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * moveSpeed * distScale);
    }

}
