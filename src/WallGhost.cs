/*
 * Makes a wall that can be dragged during setup and that the ball passes through until it is hit.
 * During setup the collider is a trigger and the color follows selection. During play Update
 * changes nothing, so CollideWithBall's changes last until setup returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallGhost : MonoBehaviour
{
    bool isSelected;
    bool isSelecting;
    SpriteRenderer sr;
    Color originColor;

    BoxCollider2D bCol;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        bCol = GetComponent<BoxCollider2D>();
        originColor = sr.color;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart) // 준비 중
        {
            // Restoring trigger mode each setup frame undoes a solid state left over from the last
            // play.
            bCol.isTrigger = true;

            sr.color = originColor;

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
    }

    /// <summary>
    /// Grows the scale by 0.01 per frame for about five frames, shrinks it back, then forces
    /// exactly 1 on every axis to remove rounding drift; isSelecting stops pops from overlapping.
    /// </summary>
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

    /// <summary>
    /// Turns the collider solid and makes the sprite fully opaque while keeping its RGB.
    /// </summary>
    public void CollideWithBall()
    {
        bCol.isTrigger = false;
        Color temp = sr.color;
        temp.a = 1f;
        sr.color = temp;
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
