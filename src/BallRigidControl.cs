/*
 * A circle the player drags before the stage starts and that moves freely during a run. Before the
 * start, every frame puts it to sleep, freezes its position and rotation, turns the collider off
 * and resets the rotation; while it is held, it follows the mouse in green. During a run the
 * constraints lift and the collider turns on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallRigidControl : MonoBehaviour
{
    bool isSelected = false, isSelecting = false, repositioning = false;
    SpriteRenderer sr;
    Color originColor;
    Rigidbody2D rb;
    CircleCollider2D cCol;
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
        cCol = gameObject.GetComponent<CircleCollider2D>();

        originRotate = gameObject.transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            rb.Sleep();
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
            cCol.enabled = false;
            // The run sets repositioning, so the first frame after it puts the piece back where
            // the player left it. Dragged to (2, 1) and fallen to (2, −5), it returns to (2, 1).
            if (repositioning)
            {
                transform.position = tempTf;
                repositioning = false;
            }
            // Records the last position from before the start each frame, so a run can be undone.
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
            cCol.enabled = true;
            repositioning = true;
            sr.color = originColor;
        }
    }

    /// <summary>
    /// A press pulse: the scale grows 0.01 per frame while t climbs by 0.2 to 1, then shrinks back.
    /// The final assignment forces the scale to exactly 1 despite float drift. isSelecting drops
    /// any pulse started during one already running.
    /// </summary>
    IEnumerator SelectingRoutine()
    {
        if (isSelecting)
            yield break;
        isSelecting = true;

        float t = 0;
        while (t < 1)
        {
            t += 0.2f;
            transform.localScale += new Vector3(0.01f, 0.01f, 0);
            yield return null;
        }
        while (t > 0)
        {
            t -= 0.2f;
            transform.localScale -= new Vector3(0.01f, 0.01f, 0);
            yield return null;
        }
        isSelecting = false;
        transform.localScale = new Vector3(1, 1, 1);
    }

    void OnMouseDown()
    {
        // Presses count only before the start; a release always clears the selection.
        if (!GameManeger.Instance.isStageStart)
        {
            isSelected = true;
            AudioManager.Instance.Snd_WallSelect.Play();
            StartCoroutine(SelectingRoutine());
        }
    }
    void OnMouseUp()
    {
        isSelected = false;
    }
}
