using UnityEngine;

/// <summary>
/// Attach to a short-lived effect so it removes itself.
/// </summary>
public class FlareDestroy : MonoBehaviour
{

    void Awake()
    {
        // Scheduled in Awake so the half-second timer starts when the object is created.
        Object.Destroy(this.gameObject, 0.5f); // this instance will be destroyed in 0.5 seconds.
    }

    void Start ()
    {}

    void Update ()
    {}
}
