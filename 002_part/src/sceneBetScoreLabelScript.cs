/*
 * Sets the colour of the TextMesh on its own object.
 */
using UnityEngine;
using System.Collections;

public class sceneBetScoreLabelScript : MonoBehaviour {

    public void changeColor(Color color)
    {
        GetComponent<TextMesh>().color = color;
    }
}
