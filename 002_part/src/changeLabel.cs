/*
 * Writes a value into the TextMesh on its own object, and shows or hides that object.
 */
using UnityEngine;
using System.Collections;

public class changeLabel : MonoBehaviour {

    public void changeSceneScoreValue(string value)
    {
        GetComponent<TextMesh>().text = value;
    }

    public void toogleVisibility(bool fl)
    {
        gameObject.SetActive(fl);
    }
}
