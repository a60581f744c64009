/*
 * Reads and writes the text of the TextMesh on its own object, sets its colour, and shows or hides
 * that object.
 */
using UnityEngine;
using System.Collections;

public class scoreText : MonoBehaviour {

    public void changeScoreValue(string value)
    {
        GetComponent<TextMesh>().text = value;
    }

    public string getSceneScoreValue()
    {
        return GetComponent<TextMesh>().text;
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
