using UnityEngine;

public class WallRigid : MonoBehaviour
{
    Rigidbody2D rb;
    BoxCollider2D bCol;

    Vector3 originTf;
    Quaternion originRotate;

    // Start is called before the first frame update
    void Start()
    {
        // Position and rotation are captured once, so the wall always returns to its scene pose.
        rb = gameObject.GetComponent<Rigidbody2D>();
        bCol = gameObject.GetComponent<BoxCollider2D>();

        originTf = transform.position;
        originRotate = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Each preparation frame, physics is paused and the pose is pinned, which undoes any fall
        // from the last run.
        if (!GameManeger.Instance.isStageStart) //시작이 안되어 조정 중일 때만
        {
            rb.Sleep();
            bCol.enabled = false;
            transform.position = originTf;
            transform.rotation = originRotate;
        }
        else
        {
            rb.WakeUp();
            bCol.enabled = true;
        }
    }
}
