/*
 * Keeps the ball frozen at its start pose, with the body asleep and the collider off, until
 * GameManeger reports the stage started. Then it wakes the body and enables the collider; clearing
 * the flag snaps it back.
 */
using UnityEngine;

public class BallRigid : MonoBehaviour
{
    Rigidbody2D rb;
    CircleCollider2D cCol;
    Vector3 originTf;
    Quaternion originRotate;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        cCol = gameObject.GetComponent<CircleCollider2D>();

        originTf = transform.position;
        originRotate = transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            rb.Sleep();
            cCol.enabled = false;
            transform.position = originTf;
            transform.rotation = originRotate;
        }
        else
        {
            rb.WakeUp();
            cCol.enabled = true;
        }
    }
}
