using UnityEngine;
using System.Collections;

/// <summary>
/// The top ball rests at topPos's height and falls back there; setValues(true) sends it toward
/// centerPos. bottomBallScript is the same for the bottom ball.
/// </summary>
public class topBallScript : MonoBehaviour {

    public float jumpSpeed = 10f;
    public float gravity = 40f;
    // Speed toward the middle; negative while falling back to its side.
    private float velocity = 0f;

    public virtual GameObject restPos()
    {
        return gameManager.Instance.topPos;
    }

    public virtual GameObject myBall()
    {
        return gameManager.Instance.topBall;
    }

    public virtual void comeBack()
    {
        gameManager.Instance.spawnBallTop(transform.position);
    }

    /// <summary>
    /// One call is a jump that falls back short of the middle; a call every frame carries the ball
    /// to the middle.
    /// </summary>
    public void setValues(bool flag)
    {
        if (flag)
        {
            velocity = jumpSpeed;
        }
    }

    public bool estcontact()
    {
        return fromMiddle() >= 0;
    }

    // How far the ball is from the middle toward its own side.
    float fromMiddle()
    {
        float middle = gameManager.Instance.centerPos.transform.position.y;
        return (transform.position.y - middle) * Mathf.Sign(restPos().transform.position.y - middle);
    }

    void Update()
    {
        if (gameManager.Instance.stop || myBall() != gameObject)
        {
            return;
        }
        float middle = gameManager.Instance.centerPos.transform.position.y;
        float side = Mathf.Sign(restPos().transform.position.y - middle);
        float rest = (restPos().transform.position.y - middle) * side;
        velocity -= gravity * Time.deltaTime;
        float d = fromMiddle() - velocity * Time.deltaTime;
        if (d >= rest || d <= 0)
        {
            d = d >= rest ? rest : 0;
            velocity = 0;
        }
        Vector3 pos = transform.position;
        pos.y = middle + d * side;
        transform.position = pos;

        foreach (GameObject spike in GameObject.FindGameObjectsWithTag("spike"))
        {
            if (touches(spike))
            {
                hitSpike(spike);
                return;
            }
        }
    }

    bool touches(GameObject spike)
    {
        Vector3 a = transform.position, b = spike.transform.position;
        Vector3 sa = transform.localScale, sb = spike.transform.localScale;
        return Mathf.Abs(a.x - b.x) < (sa.x + sb.x) / 2 && Mathf.Abs(a.y - b.y) < (sa.y + sb.y) / 2;
    }

    void hitSpike(GameObject spike)
    {
        gameManager gm = gameManager.Instance;
        if (!gm.invinsible)
        {
            gm.gameObject.SendMessage("lost", transform.position);
            return;
        }
        Destroy(spike);
        if (gm.merged)
        {
            Destroy(gm.topBall);
            Destroy(gm.bottomBall);
            gm.spawnBalls(gm.topBall.transform.position, gm.bottomBall.transform.position);
        }
        else
        {
            Destroy(gameObject);
            comeBack();
        }
    }
}
