/*
 * A wall the player drags: while held it follows the mouse in green, and otherwise it shows its
 * original color. Presses register only before the stage starts. Update does not check the stage
 * flag, so a wall still held when the stage starts keeps following the mouse until release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
            // Z is forced to 0 so the wall stays on the plane where Scenes places every object.
            mousePos.z = 0;
            gameObject.transform.position = mousePos;
        }
        else
        {
            sr.color = originColor;
        }
    }

    /// <summary>
    /// The press pulse grows the scale by 0.01 per frame while t climbs by 0.2 to 1, then shrinks
    /// back. The scale is then forced to 1, and overlapping presses are dropped.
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
