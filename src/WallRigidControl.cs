/*
 * Lets a physics-driven wall be dragged during setup and snaps it back to its setup spot after
 * play. In setup the body sleeps with all constraints frozen and its collider off, and the
 * rotation is reset. tempTf records the position on each setup frame. In play physics runs freely,
 * and repositioning is set so the next setup frame restores tempTf.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallRigidControl : MonoBehaviour
{
    bool isSelected;
    bool isSelecting;
    bool repositioning;

    SpriteRenderer sr;
    Color originColor;

    Rigidbody2D rb;
    BoxCollider2D bCol;

    /// <summary>
    /// Last position seen during setup, including where a drag left the wall.
    /// </summary>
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
        bCol = gameObject.GetComponent<BoxCollider2D>();
        originRotate = gameObject.transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart) //시작이 안되어 조정 중일 때만
        {
            rb.Sleep();
            rb.constraints = RigidbodyConstraints2D.FreezeAll;

            bCol.enabled = false;

            // Example: if the wall was left at (2,3) in setup and falls to (2,-4) in play, the
            // first setup frame returns it to (2,3).
            if (repositioning)
            {
                transform.position = tempTf;
                repositioning = false;
            }
            // Recorded after the restore, so a drag made during setup becomes the new home
            // position.
            tempTf = transform.position;

            transform.rotation = originRotate;

            if (isSelected) //선택된 상태라면 녹색으로 마우스에 따라다님
            {

                sr.color = Color.green;

                Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mPos.z = 0;
                gameObject.transform.position = mPos;
            }
            else
            {
                sr.color = originColor;
            }
        }
        else
        {
            // Repositioning is set on every play frame, but only the restore on the way back to
            // setup uses it.
            rb.WakeUp();
            rb.constraints = RigidbodyConstraints2D.None;

            bCol.enabled = true;

            repositioning = true;

            sr.color = originColor;
        }
    }


    IEnumerator SelectingRoutine()
    {
        if (isSelecting)
            yield break;
        isSelecting = true;

        float t = 0f;
        // 버튼 올라오는 효과
        while (t < 1.0f)
        {
            t += 0.2f;
            transform.localScale += new Vector3(0.01f, 0.01f, 0);
            yield return null;
        }
        while (t > 0.0f)
        {
            t -= 0.2f;
            transform.localScale -= new Vector3(0.01f, 0.01f, 0);
            yield return null;
        }
        isSelecting = false;
        // 끝나고 원상복귀
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void OnMouseDown()
    {
        if (!GameManeger.Instance.isStageStart)
        {
            isSelected = true;
            AudioManager.Instance.Snd_WallSelect.Play();
            StartCoroutine(SelectingRoutine());
        }
    }

    private void OnMouseUp()
    {
        isSelected = false;
    }
}
