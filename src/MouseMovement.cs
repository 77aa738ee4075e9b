using UnityEngine;

public class MouseMovement : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the object 80 pixels above the cursor, in screen coordinates.
        transform.position = Input.mousePosition + new Vector3(0,80,0);
    }
}
