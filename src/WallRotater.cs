using UnityEngine;

/// <summary>
/// Wall spun by a HingeJoint2D motor only while the stage runs.
/// </summary>
public class WallRotater : MonoBehaviour
{
    Rigidbody2D rb;
    BoxCollider2D bCol;
    Quaternion originRotate;
    HingeJoint2D hj;

    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        bCol = gameObject.GetComponent<BoxCollider2D>();
        hj = gameObject.GetComponent<HingeJoint2D>();
        originRotate = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // With the motor off and rotation reset during preparation, every run starts from the
        // scene angle.
        if (!GameManeger.Instance.isStageStart) //시작이 안되어 조정 중일 때만
        {
            rb.Sleep();
            hj.useMotor = false;
            bCol.enabled = false;
            transform.rotation = originRotate;
        }
        else
        {
            rb.WakeUp();
            hj.useMotor = true;
            bCol.enabled = true;
        }
    }
}
