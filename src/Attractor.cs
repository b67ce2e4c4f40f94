using UnityEngine;

// Pulls the bodies near it toward itself; Player turns it off when the game is over.
public class Attractor : MonoBehaviour
{
    public static bool isAttracting = true; // Whether it pulls at all
    public static float affectDistance; // How far it reaches
    public float reach = 5f; // The reach set at the start
    public float force = 20f; // Force of the pull

    // Start is called before the first frame update
    void Start()
    {
        affectDistance = reach;
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (isAttracting) {
            foreach (Rigidbody2D body in FindObjectsOfType<Rigidbody2D>()) {
                Vector2 toward = transform.position - body.transform.position;
                if (body.gameObject != gameObject && toward.magnitude <= affectDistance) {
                    body.AddForce(toward.normalized * force);
                }
            }
        }
    }
}
