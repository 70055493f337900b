/*
 * Checks GameManeger.Instance.isStageStart every frame and enables the star's CircleCollider2D
 * only while it is true.
 */
using UnityEngine;


public class Star : MonoBehaviour {

    CircleCollider2D cCol;


    void Start () {
        cCol = GetComponent<CircleCollider2D>();
    }
    
    void Update () {
        if (!GameManeger.Instance.isStageStart)
        {
            cCol.enabled = false;
        }
        else
        {
            cCol.enabled = true;
        }
    }
}
