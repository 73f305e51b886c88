using UnityEngine;

public class MoveWithCamera : MonoBehaviour
{

    /// <summary>
    /// Must be assigned, or every Update throws.
    /// </summary>
    public Transform FollowObject;

    // Update is called once per frame
    void Update () {
	
        // Offset is 18 world units straight down; target rotation ignored.
        this.transform.position = new Vector3(FollowObject.position.x, FollowObject.position.y - 18, FollowObject.position.z );
	}
}
