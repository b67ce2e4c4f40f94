using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player is a MonoBehaviour class that handles the player's movements and interactions with the game environment.
/// It is attached to a GameObject in the scene and contains references to various other game objects and components.
/// </summary>
public class Player : MonoBehaviour {

    // Boolean to check if the player is alive or not
    public static bool PlayerAlive; // Static variable to track player's status, yay!
    /// <summary>
    /// Static, so one hit flag is shared by every Player instance and read through getHit by other
    /// classes.
    /// </summary>
    private static bool isHit = false; // Static variable to track player's hit status, uh oh!
    private bool jumpButtonPress = false; // Bool to track if jump button is pressed
    public levelManager level; // Reference to the levelManager class
    public Transform hitText; // Reference to the Transform for hit text
    public AudioClip impact; // Audio clip for impact sound
    public AudioClip jumpAudio; // Audio clip for jump sound
    public AudioClip spawnAudio; // Audio clip for spawn sound
    public AudioClip impactWithBlox; // Audio clip for impact with Blox sound
    private AudioSource audioSource; // Reference to the AudioSource component
    [SerializeField] private float m_JumpForce = 400f; // Amount of force added when the player jumps
    private bool m_Grounded; // Whether or not the player is grounded
    [SerializeField] private LayerMask Ground; // A mask determining what is ground to the character
    private Rigidbody2D rb2D; // Reference to the Rigidbody2D component
    bool m_Jump; // Bool to track if the player is currently jumping
    private Animator anim; // Reference to the Animator component
    private Vector2 touchOrigin = -Vector2.one; // Variable to store the touch/mouse origin position
    private Camera camera;
    public Vector3 startingPosition;
    public ParticleSystem explode;
    public float scale = 0.1f; // Variable to store the player's scale

    // Start is called before the first frame update
    void Start() {
        // Set up references to the audio source
        audioSource = GetComponent<AudioSource>();
        
        // Set up references to the camera and rigid body for velocity physics
        camera = Camera.main;
        rb2D = GetComponent<Rigidbody2D>();
        
        // Usefull and global information.
        PlayerAlive = true;
        anim = GetComponent<Animator>();
        isHit = false;
        
        // Audio cues on start
        audioSource.PlayOneShot(spawnAudio, 0.25f);
        
        // Set starting location to respawn upon death.
        startingPosition = transform.position;
    }

    // OnEnable is called when the object becomes enabled
    void OnEnable() {
        // Fetched again here because OnEnable can run before Start, when audioSource would still
        // be unset.
        audioSource = GetComponent<AudioSource>();
        // Reset player properties on respawn and scale.
        scale = 0.1f;
        // Scale restarts at 0.1 on every enable, and Update grows it back to 1 at 2 units per
        // second, taking about 0.45 seconds.
        transform.localScale = new Vector3(scale, scale, scale);
        // Cue auditory Que
        audioSource.PlayOneShot(spawnAudio, 0.707f);
    }

    // Update is called once per frame
    void Update() {
        // Set bool and pass into animator
        anim.SetFloat("vSpeed", rb2D.velocity.y);
        anim.SetBool("grounded", m_Grounded);
        
        // If the player falls out of play, send them back to the top of the screen.
        if (transform.position.y <= levelManager.lastPlatform.transform.position.y - 15) {
            // Respawns at x 0, 20 units above the camera, with half gravity and zero velocity so
            // the drop back in is slow; gravity returns to 1 once grounded.
            transform.position = new Vector3(0, camera.transform.position.y + 20, transform.position.z);
            rb2D.gravityScale = 0.5f;
            rb2D.velocity = new Vector2(0f, 0f);
        }
        if (transform.position.y >= levelManager.lastPlatform.transform.position.y + 35) {
        }


        // Reference to the collider
        BoxCollider2D m_Collider = GetComponent<BoxCollider2D>();
        // Set `m_Grounded` to true if the 'Ground' is touched... else false.
        // For accuraccy
        m_Grounded = m_Collider.IsTouchingLayers(LayerMask.GetMask("Ground"));
        // Jump intent is only taken from the button or a touch while grounded, so holding either in
        // the air never queues a jump.
        if (m_Grounded) {
            rb2D.gravityScale = 1;
            m_Jump = jumpButtonPress;
            touch();
        } else {
            // Disable jumping in air.
            m_Jump = false;
        }
        
        // Increase scale of character overtime
        if (scale < 1) {
            scale += 2 * Time.deltaTime;
        }
        // Limit the scale
        scale = Mathf.Clamp(scale, 0, 1);
        // Make changes to the scale
        transform.localScale = new Vector3(scale, scale, scale);
        // If M_Jump is jump
        if (m_Jump) {
            // Exact zero vertical velocity is required, so a grounded player still moving up or
            // down cannot jump that frame.
            if (rb2D.velocity.y == 0) {
                m_Jump = false;
                m_Grounded = false;
                rb2D.AddForce(new Vector2(0f, m_JumpForce));
                
                // Audio que for jumping.
                audioSource.PlayOneShot(jumpAudio, 0.7f);

            }
        }
    }
    // when player collides with spikes, it is intended to deactivate.
    void Explode() {
        // The particle system is moved before the player is disabled so the explosion plays where
        // the player was.
        explode.transform.position = this.transform.position;
        // Invoke still fires after the object is deactivated, so startAttractor runs two seconds
        // later.
        this.gameObject.SetActive(false);
        // Engange explosion
        explode.Play();
        
        // Restart the attractor after a delay.
        Invoke("startAttractor", 2f);
    }
    
    // Declarator to help with Buttons
    public void jump() {
        jumpButtonPress = true;
    }
    
    // Declarator to help with Buttons
    public void unTouched() {
        jumpButtonPress = false;
    }
    
    // Declarator to help with Buttons
    public void antiJump() {
        // Applies the jump force downward, mirroring a jump.
        rb2D.AddForce(new Vector2(0f, -m_JumpForce));
    }
    
    // Grabs touch location on screen and, if character is not dead, jets full force.
    public void touch() {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            Vector2 touchPos = new Vector2(touchPosition.x, touchPosition.y);
            RaycastHit2D hit = Physics2D.Raycast(touchPos,Vector2.zero);
            if (levelManager.isPlaying) {
                // Each checkmark represents a checker for the touch to help with various functions and conditions.
                if ((touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began) && (levelManager.lives > 0)) {
                    m_Jump = true;
                }
            }
        }
    }

    // Handle when the player collides with various game objects
    private void OnTriggerEnter2D(Collider2D other) {
        // make timescore vector zero when not moving.
        if (other.gameObject.tag == "Spike" || GetComponent<EdgeCollider2D>().IsTouchingLayers(LayerMask.GetMask("Ground")) && levelManager.isPlaying) {
            // Zeroing scoreVector slows score gain; timer moves it back to 1 at about one unit per
            // second.
            timer.scoreVector = new Vector3(0, 0, 0);
            // Condition to handle being hit... If yes, do stuff.
            if (levelManager.learnMode == false && levelManager.isPlaying) {
                // With no blox left a hit costs a life; otherwise it costs blox instead.
                if (levelManager.blox <= 0) {       
                    // Add the bounce force
                    rb2D.AddForce(new Vector2(0f, -m_JumpForce));
                    // Create hit text object
                    Transform text = Instantiate(hitText, new Vector3(transform.position.x, transform.position.y, -20), Quaternion.identity);
                    TextMesh textMesh = text.GetComponent<TextMesh>();
                    textMesh.text = "ouch!";
                    // more auditory cues
                    audioSource.PlayOneShot(impactWithBlox, 0.75f);
                    // remove a life.
                    levelManager.lives -= 1;

        
                    // If character runs out of lives, deactivate.
                    if (levelManager.lives <= 0) {
                        // Explode runs before isPlaying is cleared; IsDead then marks game over
                        // four seconds later.
                        Explode();
                        levelManager.isPlaying = false;
                        Invoke("IsDead", 4.0f);
                    } 
                } else {
                    // If character has blox, randomly deduct 14 to 28 blox.
                    int damageTaken = (int) UnityEngine.Random.Range(14.0f, 28.9999f);
                    // Instantiate hit text mesh and substitute numbers as text, set the color a pretty red-like shade. :)
                    Transform text = Instantiate(hitText, new Vector3(transform.position.x, transform.position.y, -20), Quaternion.identity);
                    TextMesh textMesh = text.GetComponent<TextMesh>();
                    textMesh.text = "b--";
                    textMesh.characterSize = 0.5f;
                    textMesh.color = new Color(241.0f/255.0f, 69.0f/255.0f, 54.0f/255.0f);
                    // Defense is subtracted from damage, so a Defense above the roll adds blox;
                    // the clamp below only guards the lower bound.
                    levelManager.blox -= (damageTaken - levelManager.Defense);
                    // If the reduction takes blox deducts too quickly, manage neccessary negative possibilities with clamps. :)
                    levelManager.blox = Mathf.Clamp(levelManager.blox, 0, 9999999);
                    
                    // More auditory Ques
                    audioSource.PlayOneShot(impactWithBlox, 0.5f);
                }
            } else {
            // Further conditions to handle being hit resulted in a more different manner than before.
                if (isHit == false) {
                    // Generate random number and assign blox to an instantiated text mesh object.
                    int damageTaken = UnityEngine.Random.Range(1, 2);
                    Transform text = Instantiate(hitText, new Vector3(transform.position.x, transform.position.y, -20), Quaternion.identity);
                    TextMesh textMesh = text.GetComponent<TextMesh>();
                    textMesh.text = "b++";
                    textMesh.characterSize = 0.35f;

                    // Further manage blox.
                    levelManager.blox += damageTaken;
                    
                    // Handle static boolean hit to be used in other classes of which.
                    isHit = true;
                    
                    // optimized auditory Ques to match.
                    audioSource.PlayOneShot(impact, 0.7f);
                }
            }
        }
    }
    
    /// <summary>
    /// Any trigger exit clears the hit flag, allowing the next learn or easy mode hit to award blox
    /// again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other) {
        // Reset hit status
        isHit = false;
    }

    public static bool getHit() {
        return isHit;
    }

    // totally a method, handles when player is dead.
    // Turn off attractor forces
    // Turn on game over status for later management system
    // Totally did not plan this... lol.
    void IsDead() {
        // Zeroing affectDistance as well as the flag keeps attraction off until both are set
        // again.
        Attractor.isAttracting = false;
        Attractor.affectDistance = 0f;
        levelManager.isGameOver = true;
    }

    void startAttractor() {
        Attractor.isAttracting = true;
    }

}
