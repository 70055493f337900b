/*
 * Drives star effect objects differently by scene. In the MainMenu scene, an active object gets
 * one random upward, sideways and spinning push. When it becomes invisible it deactivates and
 * rearms, so its next activation gets a fresh push. In any other scene it destroys itself once
 * GameManeger reports that the stage is not started.
 */
using UnityEngine;


public class StarEffect : MonoBehaviour {

    /// <summary>
    /// True means the next active frame should apply a new push. It starts true so that the first
    /// activation gets one.
    /// </summary>
    bool isInvisible = true;

    void Update()
    {
        if (gameObject.scene.name.Equals("MainMenu"))
        {
            if (gameObject.activeSelf)
            {
                if (isInvisible)
                {
                    isInvisible = false;
                    // Applies an upward force of 100 to 600 and a sideways force of -400 to 400
                    // through AddForce in its default Force mode, for this one frame only.
                    GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(100f, 600f));
                    GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(-400f, 400f));
                    GetComponent<Rigidbody2D>().AddTorque(Random.Range(-350f, 350f));
                }
            }
        }
        else
        {
            if (!GameManeger.Instance.isStageStart)
            {
                Destroy(gameObject);
            }
        }
    }
    void OnBecameInvisible()
    {
        if (gameObject.scene.name.Equals("MainMenu"))
        {
            gameObject.SetActive(false);
            isInvisible = true;
        }
    }
}
