/*
 * A triangle the player drags before the stage starts and that moves freely during a run. Before
 * the start, every frame sleeps it with position and rotation frozen, turns the collider off and
 * resets the rotation. While held, it follows the mouse in green. A press before the start selects
 * it and plays the selection sound.
 */
using UnityEngine;

public class TriangleRigidControl : MonoBehaviour
{
    bool isSelected = false, repositioning = false;
    SpriteRenderer sr;
    Color originColor;
    Rigidbody2D rb;
    PolygonCollider2D pCol;
    Vector3 tempTf;
    Quaternion originRotate;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
    }

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        pCol = gameObject.GetComponent<PolygonCollider2D>();

        originRotate = gameObject.transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            rb.Sleep();
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
            pCol.enabled = false;
            // After a run, the first frame before the next start restores the position recorded in
            // tempTf. A piece dragged to (−2, 0) that slid away during the run returns there.
            if (repositioning)
            {
                transform.position = tempTf;
                repositioning = false;
            }
            // Refreshed every frame before the start, so it always holds the player's latest
            // placement.
            tempTf = transform.position;
            transform.rotation = originRotate;
            if (isSelected == true)
            {
                sr.color = Color.green;
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 0;
                gameObject.transform.position = mousePos;
            }
            else
            {
                sr.color = originColor;
            }
        }
        else
        {
            rb.WakeUp();
            rb.constraints = RigidbodyConstraints2D.None;
            // Marks that a run happened, so the stop restores the placement.
            repositioning = true;
            pCol.enabled = true;
            sr.color = originColor;
        }
    }

    void OnMouseDown()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            isSelected = true;
            AudioManager.Instance.Snd_WallSelect.Play();
        }
    }
    void OnMouseUp()
    {
        isSelected = false;
    }
}
