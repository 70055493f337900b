/*
 * Holds the triangle at its start pose, asleep with its collider off, until the stage starts. Then
 * it wakes the body and enables the collider; stopping the stage snaps it back.
 */
using UnityEngine;

public class TriangleRigid : MonoBehaviour
{
    Rigidbody2D rb;
    PolygonCollider2D pCol;
    Vector3 originTf;
    Quaternion originRotate;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        pCol = gameObject.GetComponent<PolygonCollider2D>();

        originTf = transform.position;
        originRotate = transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            rb.Sleep();
            pCol.enabled = false;
            transform.position = originTf;
            transform.rotation = originRotate;
        }
        else
        {
            rb.WakeUp();
            pCol.enabled = true;
        }
    }
}
