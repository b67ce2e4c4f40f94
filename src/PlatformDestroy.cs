using UnityEngine;

/// <summary>
/// PlatformDestroy is a MonoBehaviour class that deactivates a platform together with its child objects.
/// It is attached to a GameObject in the scene and keeps a reference to the last child object.
/// </summary>
public class PlatformDestroy : MonoBehaviour
{
    //shorthand, refer to last platform created
    GameObject last;
    
    // variable to set time to destroy
    [SerializeField] private float time_to_destroy = 3;
    // Start is called before the first frame update
    void Start() {
        // Takes the last child by index, so a platform with no children throws here; the reference
        // is held for the lifetime of the component.
        last = this.transform.GetChild(this.transform.childCount - 1).gameObject;
    }

    // OnEnable is called when the object becomes enabled
    void OnEnable() {
        // The platform goes time_to_destroy seconds after it appears.
        Invoke("Destroy", time_to_destroy);
    }

    // Update is called once per frame
    void Update() {
    }

    // Method to destroy the platform
    void Destroy() {
        // Loop through all child objects and set them inactive
        foreach (Transform child in transform) {
            // Each child is deactivated one by one before the parent, so children stay inactive
            // even if the parent is later reactivated.
            child.gameObject.SetActive(false);
        }
        // Set the parent object inactive
        this.gameObject.SetActive(false);
    }

    // OnDisable is called when the behaviour becomes disabled
    void OnDisable() {
        // Cancel any pending "Invoke" calls
        CancelInvoke();
    }
}
