/*
 * Lets a hinged, motor-driven wall be dragged during setup and spins it only during play. Setup
 * sleeps the body, turns off the hinge motor and collider, and holds the starting rotation while a
 * held wall follows the mouse. Play restores the original color, wakes the body, and enables the
 * motor and collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallRotaterControl : MonoBehaviour
{
    Rigidbody2D rb;
    BoxCollider2D bCol;
    Quaternion originRotate;
    HingeJoint2D hj;

    SpriteRenderer sr;
    bool isSelected;
    bool isSelecting;
    Color originColor;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        rb = gameObject.GetComponent<Rigidbody2D>();
        bCol = gameObject.GetComponent<BoxCollider2D>();
        hj = gameObject.GetComponent<HingeJoint2D>();

        originColor = sr.color;
        // Captured in Start, so the rotation the wall had at load is the one restored on every
        // setup frame.
        originRotate = transform.rotation;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart) //시작이 안되어 조정 중일 때만
        {
            rb.Sleep();
            hj.useMotor = false;
            bCol.enabled = false;
            // Only rotation is reset here; the position stays wherever the wall was dragged.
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
            sr.color = originColor;

            rb.WakeUp();
            hj.useMotor = true;
            bCol.enabled = true;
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
            // Selection can start only in setup, while mouse up clears it at any time and ends the
            // drag.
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
