/*
 * Sets the text and colour of the TextMesh on its own object, and shows or hides that object.
 */
using UnityEngine;
using System.Collections;

public class bestScoreText : MonoBehaviour {

    public void changeBestScoreValue(string value)
    {
        GetComponent<TextMesh>().text = value;
    }

    public void toogleVisibility(bool fl)
    {
        gameObject.SetActive(fl);
    }

    public void changeColor(Color color)
    {
        GetComponent<TextMesh>().color = color;
    }
}
