/*
 * Keeps the shield under the PlayerPrefs keys shieldLives and shieldForever, shows it on its own
 * TextMesh, and shows shieldNumText's parent only while a shield is up. The count and the display
 * are separate: the methods that change the count only write PlayerPrefs, so updateInfo and
 * updateState must be called after them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shield lives, kept in PlayerPrefs: a number of lives, or a shield bought forever.
/// </summary>
public class shieldLivesScript : MonoBehaviour {

    public int fullLives = 5;

    void Start()
    {
        updateInfo();
        updateState();
    }

    public bool isShieldActiveFunc()
    {
        return PlayerPrefs.GetInt("shieldForever") == 1 || PlayerPrefs.GetInt("shieldLives") > 0;
    }

    public void decreaseLife()
    {
        // Nothing is taken while the shield is forever or the count is 0, so this never drives the
        // count below 0.
        if (PlayerPrefs.GetInt("shieldForever") != 1 && PlayerPrefs.GetInt("shieldLives") > 0)
        {
            PlayerPrefs.SetInt("shieldLives", PlayerPrefs.GetInt("shieldLives") - 1);
        }
    }

    public void increaseLife()
    {
        PlayerPrefs.SetInt("shieldLives", PlayerPrefs.GetInt("shieldLives") + 1);
    }

    public void activateFullShield()
    {
        PlayerPrefs.SetInt("shieldLives", fullLives);
    }

    public void activateForever()
    {
        PlayerPrefs.SetInt("shieldForever", 1);
    }

    public void updateInfo()
    {
        if (PlayerPrefs.GetInt("shieldForever") == 1)
        {
            GetComponent<TextMesh>().text = "shield: forever";
        }
        else
        {
            GetComponent<TextMesh>().text = "shield lives: " + PlayerPrefs.GetInt("shieldLives");
        }
    }

    public void updateState()
    {
        gameManager.Instance.shieldNumText.transform.parent.gameObject.SetActive(isShieldActiveFunc());
    }
}
