using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a spike, or the milestone, to the left while the game is not stopped. The first time it
/// passes the balls a spike scores and the milestone passes the level.
/// </summary>
public class spikeScript : MonoBehaviour {

    public float rate = 10f;
    public float destroyX = -20f;
    private bool passed = false;

    void Update()
    {
        if (gameManager.Instance.stop)
        {
            return;
        }
        Vector3 pos = transform.position;
        pos.x -= gameManager.Instance.speed * rate * Time.deltaTime;
        transform.position = pos;
        if (!passed && pos.x < gameManager.Instance.topBallSpawnPos.transform.position.x)
        {
            passed = true;
            if (gameObject.tag == "milestone")
            {
                gameManager.Instance.gameObject.SendMessage("levelPassed");
            }
            else
            {
                gameManager.Instance.addScore();
            }
        }
        if (pos.x < destroyX)
        {
            Destroy(gameObject);
        }
    }
}
