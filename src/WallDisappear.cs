/*
 * Makes a wall that the player can drag while the stage is being set up, and that fades out and
 * stops colliding once the stage starts. Each frame Update checks the shared stage-start flag. In
 * setup it restores color, collider and renderer, and moves the wall with the mouse while it is
 * held. In play it launches the fade coroutine. Mouse down starts selection and a short scale pop,
 * and mouse up ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallDisappear : MonoBehaviour
{
    bool isSelected;
    bool isSelecting;
    bool isDissappearing;

    BoxCollider2D bCol;
    SpriteRenderer sr;
    Color originColor;

    void Awake()
    {
        bCol = GetComponent<BoxCollider2D>();
        sr = GetComponent<SpriteRenderer>();
        originColor = sr.color;
    }

    void Update()
    {
        if (!GameManeger.Instance.isStageStart) //시작이 안되어 조정 중일 때만
        {
            // Resetting these here undoes an interrupted or finished fade, so the wall is whole
            // again whenever setup resumes.
            isDissappearing = false;
            sr.color = originColor;
            bCol.enabled = true;
            sr.enabled = true;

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
            StartCoroutine(DissapearRoutine());
    }

    IEnumerator DissapearRoutine()
    {
        if (isDissappearing)
            yield break;
        isDissappearing = true;

        //현재 색상 가져오기
        Color srColor = sr.color;

        float t = 1.0f;
        // Alpha drops by 0.008 per frame from the color at fade start, so a fully opaque wall
        // reaches about zero after roughly 125 frames.
        while (t > 0)
        {
            if (!GameManeger.Instance.isStageStart)
                yield break;

            t -= 0.008f;
            srColor.a -= 0.008f;
            sr.color = srColor;

            yield return null;
        }

        bCol.enabled = false;
        sr.enabled = false;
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
