using UnityEngine;

// This class controls the behavior of the character's sword in the game
public class ZarethsSword : MonoBehaviour
{
    public float attacking; // Is the character currently attacking
    public Vector2 startPos; // The starting position of the sword
    public Vector3 attackPosition; // The position of the sword when attacking
    public Vector3 startRotate; // The starting rotation of the sword    
    public Transform squareroot2; // Reference to the transform the sword follows

    // Set up start mehodologies.
    void Start()
    {
        startPos = transform.position;
        startRotate = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Euler construct for 31 degrees.
        Quaternion finalR = Quaternion.Euler(0, 0, 30.8f);
        // Any nonzero value counts as attacking; Attack sets 1 and notAttack sets 0.
        if (attacking == 0) {
            // not attacking rotation
            transform.rotation = finalR;
        } else {
            // attacking rotation
            transform.Rotate(Vector3.back * Time.deltaTime * 1414f);
        }
        // Position
        transform.position = Vector3.MoveTowards(transform.position, squareroot2.position + new Vector3(-0.25f, 1.08f, -2) + attackPosition, Time.deltaTime * 22 );
    }

    // Sets attack states
    public void Attack() {
        attacking = 1;
        // The offset is added to the follow target, so the sword drifts down-right at 22 units per
        // second.
        attackPosition = new Vector3(1.414f, -1.414f, 0);
    }

    // Sets attack states
    public void notAttack() {
        attacking = 0;
        attackPosition = new Vector3(0, 0, 0);
    }
}
