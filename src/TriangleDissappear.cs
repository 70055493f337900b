/*
 * A triangle the player drags before the stage starts, which fades out and vanishes during a run.
 * Before the start, every frame clears the fade flag and restores the color, collider and sprite.
 * While held, it follows the mouse in green.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
            // This starts a routine every frame of a run. The isDissappearing flag makes every
            // start after the first return at once.
            StartCoroutine(DissapearRoutine());
        }
    }

    /// <summary>
    /// Alpha and t drop by 0.008 per frame, so the fade lasts about 125 frames before the sprite
    /// and collider turn off. If the stage stops midway, the routine quits and the pre-start branch
    /// restores the color. Because that branch also clears the flag, the next run fades again.
    /// </summary>
    IEnumerator DissapearRoutine()
    {
        if (isDissappearing)
            yield break;
        isDissappearing = true;

        Color srColor = sr.color;
        float t = 1;
        while (t > 0)
        {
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

    /// <summary>
    /// Same press pulse: the scale rises then falls by 0.01 per frame, and ends forced to 1.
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
