using UnityEngine;

// Main class for handling touch controls in the game
public class touchControls : MonoBehaviour
{
    // Reference to buttons and associated objects
    public Transform goButton;
    public Transform jumpButton;
    public Transform exitButton;
    public Transform relaxButton;
    public Transform learnButton;
    public Transform blockB;
    Color disabled;
    Color notDisabled; 
    private AudioSource audioSource;
    public AudioClip touchAudio;
    private Camera camera;

    // Initialization of the game mechanics
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        // Shared margin added to every button offset.
        float buttonMargin = 2;
        // Setting up color definitions for learning mode
        disabled = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        notDisabled = new Color(1f, 1f, 1f, 1f);
        // Setting up camera
        camera = Camera.main;
        
        // Setting up points for menu based on camera
        Vector2 uRpoint = new Vector2(1, 0);
        // Viewport (0,0) is bottom left and (0,1) top left.
        Vector2 lLPoint = new Vector2(0.0f, 0);
        Vector2 uLPoint = new Vector2(0, 1);
        
        // Setting up points for menu based on camera
        Vector2 worldUR = camera.ViewportToWorldPoint(uRpoint);
        Vector2 worldLL = camera.ViewportToWorldPoint(lLPoint);
        Vector2 worldUL = camera.ViewportToWorldPoint(uLPoint);
        

        // Setting up buttons in relevant world points
        exitButton.position = new Vector3(worldUL.x + 3.5f + buttonMargin, worldUL.y - buttonMargin, -3);
        relaxButton.position = new Vector3(worldUL.x + 6.0f + buttonMargin, worldUL.y - buttonMargin, -3);
        learnButton.position = new Vector3(worldUL.x + 8.5f + buttonMargin, worldUL.y - buttonMargin, -3);
        // Placed at three quarters up the screen; starts at zero scale and grows only while
        // playing.
        blockB.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.75f, 1));
        blockB.localScale = new Vector3(0, 0, 0);
        
        // Move buttons spatially.
        goButton.position = new Vector3(worldLL.x + 3.5f + buttonMargin, worldUR.y + 2.5f, Camera.main.transform.position.z + 1);
        jumpButton.position = new Vector3(worldUR.x - 3.5f - buttonMargin, worldUR.y + 2.5f, Camera.main.transform.position.z + 1);  

        // Adjust Button Sizes
        float newScale = Camera.main.orthographicSize * 2 * Screen.width / Screen.height / 40;
        exitButton.transform.localScale = new Vector3(newScale/2, newScale/2, newScale/2);
        relaxButton.transform.localScale = new Vector3(newScale/2, newScale/2, newScale/2);
        learnButton.transform.localScale = new Vector3(newScale/2, newScale/2, newScale/2);
        goButton.transform.localScale = new Vector3(newScale, newScale, newScale);
        jumpButton.transform.localScale = new Vector3(newScale, newScale, newScale);
    }

    // Setting up position in the Update method
    void Update()
    {
        // Setting up color definitions for relax mode
        if (levelManager.easyMode == false) {
            relaxButton.GetComponent<SpriteRenderer>().color = disabled;
        } else {
            relaxButton.GetComponent<SpriteRenderer>().color = notDisabled;
        }
        // Setting up color definitions for learning mode
        if (levelManager.learnMode == false) {
            learnButton.GetComponent<SpriteRenderer>().color = disabled;
        } else {
            learnButton.GetComponent<SpriteRenderer>().color = notDisabled;
        }

        // Setting up bot touch
        if (levelManager.isPlaying) {
            // Grows toward √32 ≈ 5.66 at √2048 ≈ 45 units per second, reaching full size in about
            // an eighth of a second.
            blockB.localScale = Vector3.MoveTowards(blockB.localScale, new Vector3(Mathf.Sqrt(32), Mathf.Sqrt(32), 1), Time.deltaTime * Mathf.Sqrt(2048));
        }

        // Touch controls placeholders if future neccessary
        if (Input.touchCount > 0)
        {
            
        }

        // Setting up mouse touch
        if (Input.GetMouseButton(0)) {
            
        }
    }

    // Setting up methods for the Home Buttons
    public void touchCast() {
        // GetTouch(0) throws when there are no touches, so this must only be called during a
        // touch.
        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        Vector2 touchPos = new Vector2(touchPosition.x, touchPosition.y);
        RaycastHit2D hit = Physics2D.Raycast(touchPos,Vector2.zero);
        if (hit.collider != null && hit.collider.IsTouchingLayers(LayerMask.GetMask("UI"))) {
            
        }
    }
    
    // Setting up methods for the Inventory Buttons
    public void mouseCast() {
        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 touchPos = new Vector2(touchPosition.x, touchPosition.y);
        RaycastHit2D hit = Physics2D.Raycast(touchPos,Vector2.zero);
        BoxCollider2D box = hit.collider != null ? hit.collider.GetComponent<BoxCollider2D>() : null;
        if (box != null && box.IsTouchingLayers(LayerMask.GetMask("UI"))) {
            
        }
    }

    // Setting up methods for the Touch Audio
    public void playTouchAudio() {
        audioSource.PlayOneShot(touchAudio, 0.7f);
    }
}
