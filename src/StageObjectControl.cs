using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Fixed ball: while the stage is stopped it sleeps with its collider off and snaps back to where
/// it started, so each run begins from the same position.
/// </summary>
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
/// <summary>
/// Ball the player can drag before the stage starts. During a run it moves under physics, and when
/// the run stops it goes back to where it was dropped.
/// </summary>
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
            // Set while the stage was running; on the first stopped frame this puts the ball back
            // where it was last left, undoing movement from the physics run.
            if (repositioning)
            {
                transform.position = tempTf;
                repositioning = false;
            }
            // Store the current placement each stopped frame, so dragging changes where the ball
            // returns after a run.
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
    /// Pulses the scale about 0.05 up and back down over about 10 frames, then sets it to exactly 1
    /// to clear float drift. Assumes the base scale is 1.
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
/// <summary>
/// Piece the player can drag before the stage starts. It fades out over about 125 frames once the
/// run begins and comes back when the run stops.
/// </summary>
public class TriangleDissappear : MonoBehaviour
{
    bool isSelected = false, isSelecting = false, isDissappearing = false;
    PolygonCollider2D pCol;
    SpriteRenderer sr;
    Color originColor;

    void Awake()
    {
        pCol = GetComponent<PolygonCollider2D>();
        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            isDissappearing = false;
            sr.color = originColor;
            pCol.enabled = true;
            sr.enabled = true;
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
            // Called every running frame; the isDissappearing flag keeps only one fade running.
            StartCoroutine(DissapearRoutine());
        }
    }

    IEnumerator DissapearRoutine()
    {
        if (isDissappearing)
            yield break;
        isDissappearing = true;

        Color srColor = sr.color;
        float t = 1;
        while (t > 0)
        {
            // If the stage stops mid-fade, stop here so Update can restore the colour, collider
            // and renderer.
            if (!GameManeger.Instance.isStageStart)
                yield break;
            t -= 0.008f;
            srColor.a -= 0.008f;
            sr.color = srColor;
            yield return null;
        }
        pCol.enabled = false;
        sr.enabled = false;
    }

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
/// <summary>
/// Same as BallRigidControl but with a polygon collider, and with no scale pulse on selection.
/// </summary>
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
            if (repositioning)
            {
                transform.position = tempTf;
                repositioning = false;
            }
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
/// <summary>
/// Wall can be dragged only while the stage is stopped, since OnMouseDown checks that. Once grabbed
/// it follows the cursor until the mouse is released, even during a run.
/// </summary>
public class WallControl : MonoBehaviour
{
    bool isSelected = false, isSelecting = false;
    SpriteRenderer sr;
    Color originColor;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
    }

    void Update()
    {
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
