using UnityEngine;
using System.Collections;

/// <summary>
/// The bottom ball: topBallScript's moves, resting at bottomPos's height.
/// </summary>
public class bottomBallScript : topBallScript {

    public override GameObject restPos()
    {
        return gameManager.Instance.bottomPos;
    }

    public override GameObject myBall()
    {
        return gameManager.Instance.bottomBall;
    }

    public override void comeBack()
    {
        gameManager.Instance.spawnBallBottom(transform.position);
    }
}
