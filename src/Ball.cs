using UnityEngine;


/// <summary>
/// Sits on the ball beside BallRigid and handles what the ball touches during a run.
/// </summary>
public class Ball : MonoBehaviour {

    // 별을 먹었을 때 남길 이펙트
    public GameObject starEffectObj;

    void OnTriggerEnter2D(Collider2D col)
    {
        // 별: 숨기고(다시하기 때 다시 켜짐) 소리와 이펙트를 낸 뒤 GameManeger에 알린다.
        if (col.CompareTag("Star"))
        {
            col.gameObject.SetActive(false);
            AudioManager.Instance.Snd_StarGet.Play();
            Instantiate(starEffectObj, col.transform.position, Quaternion.identity);
            GameManeger.Instance.isStarGet = true;
        }

        // 유령 벽: 공이 닿으면 단단해진다.
        WallGhost wallGhost = col.GetComponent<WallGhost>();
        if (wallGhost)
        {
            wallGhost.CollideWithBall();
        }
    }
}
