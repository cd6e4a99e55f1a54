/*
 * Draws an editor wireframe for the object. If isDrawCollider is on and the type is BOX, a green
 * box matches the BoxCollider's world-space centre and size. If isDrawCollider is off, a cube of
 * the configured size and colour is drawn at the object's position. With NONE selected and
 * isDrawCollider on, nothing is drawn.
 */
using UnityEngine;

public class GizmosManager : MonoBehaviour {

    [SerializeField]
    [Header("コライダータイプ")]
    ColliderType drawColliderType;

    [SerializeField]
    [Header("コライダー表示")]
    bool isDrawCollider;

    [SerializeField]
    [Header("色")]
    Color gizmosColor = Color.white;

    [SerializeField]
    [Header("サイズ")]
    Vector3 size = new Vector3(10, 10, 10);

    BoxCollider boxCollider;
    SphereCollider sphereCollider;

    public void OnDrawGizmos()
    {
        switch (drawColliderType)
        {
            
            case ColliderType.BOX:
                // The collider is looked up only while the cached reference is null, so later
                // gizmo passes reuse it.
                if (boxCollider == null) boxCollider = GetComponent<BoxCollider>();
                break;
        }

        if (isDrawCollider)
        {
            Gizmos.color = Color.green;

            switch (drawColliderType)
            {
                case ColliderType.BOX:
                    // The collider centre and size are scaled by lossyScale, the centre turned by the rotation.
                    Gizmos.DrawWireCube(transform.position + transform.rotation * Vector3.Scale(boxCollider.center, transform.lossyScale), new Vector3(boxCollider.size.x * transform.lossyScale.x, boxCollider.size.y * transform.lossyScale.y, boxCollider.size.z * transform.lossyScale.z));
                    break;
            }
        }
        else
        {
            Gizmos.color = gizmosColor;
            // This cube ignores the object's rotation and scale.
            Gizmos.DrawWireCube(transform.position, size);
        }

        
    }

    // コライダータイプ
    public enum ColliderType
    {
        NONE,    // なし
        BOX     // BOX
    }

}
