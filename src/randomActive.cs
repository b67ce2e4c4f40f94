using UnityEngine;

/// <summary>
/// Initiates state of Spikes at the beginning and end of the game.
/// </summary>
public class randomActive : MonoBehaviour
{
    public bool isRandom; // Check to see if objects are randomly generated
    Color disabled;
    Color notDisabled;
    bool hidden; // OnEnable's random choice, which FixedUpdate keeps
    // Start is called before the first frame update
    void Start()
    {
        // Set definitions for color states
        disabled = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        notDisabled = new Color(1f, 1f, 1f, 1f);
        // Tag the object as a spike
        this.gameObject.tag = "Spike";
    }

    // OnEnable is called when the object becomes enabled
    void OnEnable()
        {
            // Normal mode forces randomness on; in learn mode the serialized isRandom value is
            // kept.
            if (levelManager.learnMode == false) {
                // Set to be active within normal mode.
            isRandom = true;
            } 
        
            if (isRandom) {
                // Randomly generate a number between 0 and 10
                int ran = UnityEngine.Random.Range(0, 10);
                hidden = ran < 1;
                // Range(0, 10) returns 0 to 9, so about one spike in ten starts hidden.
                if (ran < 1) {
                    // Set spikes to be inactive within this random range.
                    this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                } else {
                    // Set spikes to be active within this random range.
                    this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    this.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
                }
            }
        }



        void FixedUpdate()
        {
            // Manage spikes to turn off when easy mode is initiated.
        if (levelManager.easyMode == true) {
            this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        } else {
            // Outside easy mode only the spikes that OnEnable did not hide are shown.
            this.gameObject.GetComponent<SpriteRenderer>().enabled = !hidden;
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = !hidden;
        }
        
        // Manage spikes to change color when learn mode is active to showcase it's inactivity 
        if (levelManager.learnMode == true) {
            this.gameObject.GetComponent<SpriteRenderer>().color = disabled;
            // Keeps color to indicate  it's state of activity
        } else {
            this.gameObject.GetComponent<SpriteRenderer>().color = notDisabled;
        }
    }

    
}
